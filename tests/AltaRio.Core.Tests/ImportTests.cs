/*
 * Tests the importers and list stores that feed URLs and domains into the program.
 * UrlFileExtracter reads CSV, TSV and text exports, and XmlSitemapImporter follows plain, gzipped
 * and index sitemaps served from a loopback server. The white, black, term and disavow lists are
 * saved and read back, and LinkRanker scores links. Files are written under AppFolder.Root with
 * unique names, so tests do not collide and the saved lists stay out of the user's real folder.
 * The list tests rely on Save writing what a later Fetch, Load or Process reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using AltaRio.Core.IO;
using AltaRio.Core.LinkAnaylzer;
using Xunit;

namespace AltaRio.Core.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Writes text to a uniquely named file under AppFolder.Root. The default is UTF-8 without
        /// a byte order mark, so tests that need a mark pass an encoding.
        /// </summary>
        private static string WriteFile(string name, string text, Encoding encoding = null)
        {
            var path = Path.Combine(AppFolder.Root, Guid.NewGuid().ToString("N") + "-" + name);
            File.WriteAllText(path, text, encoding ?? new UTF8Encoding(false));
            return path;
        }

        [Fact]
        public void UrlFileExtracterReadsCsvTsvAndTextFiles()
        {
            // A crawler export: a one-cell title row, a header row, an empty address, a duplicate.
            var csv = WriteFile("export.csv", "\"Internal - All\"\n\"Address\",\"Status Code\"\n\"https://a.example.com/one\",\"200\"\n\"\",\"404\"\n\"https://a.example.com/two\",\"200\"\n\"https://a.example.com/one\",\"200\"\n");
            // No header: the first cell starting with "http" marks the column; schemes are mended.
            var tsv = WriteFile("links.tsv", "Home\thttp://b.example.com/\nShop\twww.b.example.com/shop\nCdn\t//cdn.b.example.com/x\nBad\thttp:/c.example.com/\nNone\tnot-a-url\n");
            // A plain list with one URL per line. Its first URL is also in the known list passed
            // to Extract.
            var txt = WriteFile("list.txt", "https://d.example.com/\nhttps://d.example.com/about\n");
            // An unknown header word: the next row's "http" cell marks the column.
            var other = WriteFile("other.csv", "Page,Comment\nhttps://e.example.com/,x\nhttps://e.example.com/b,y\n");

            // The known list comes first in the result and counts toward duplicates, so
            // d.example.com/ from list.txt is not added again. After it come each file's URLs in
            // file order, each URL once.
            var urls = UrlFileExtracter.Extract(new List<string> { csv, tsv, txt, other }, new List<string> { "https://d.example.com/" });

            // Mended schemes seen here: a bare www host and a // address get https, http:/ gains
            // its missing slash, and not-a-url is dropped.
            Assert.Equal(new[]
            {
                "https://d.example.com/", "https://a.example.com/one", "https://a.example.com/two",
                "http://b.example.com/", "https://www.b.example.com/shop", "https://cdn.b.example.com/x", "http://c.example.com/",
                "https://d.example.com/about", "https://e.example.com/", "https://e.example.com/b"
            }, urls);
        }

        [Fact]
        public void UrlFileExtracterDecodesFilesWithAByteOrderMark()
        {
            // é and ü only come through intact if the byte order mark picks the decoder, shown for
            // both UTF-16 and UTF-8.
            var text = "URL\nhttps://caf\u00e9.example.com/men\u00fc\n";
            foreach (var encoding in new Encoding[] { Encoding.Unicode, new UTF8Encoding(true) })
                Assert.Equal(new[] { "https://caf\u00e9.example.com/men\u00fc" }, UrlFileExtracter.Extract(new List<string> { WriteFile("bom.csv", text, encoding) }));
        }

        [Fact]
        public void GetUrlColumnFindsTheAddressColumnOfAnEarlierReport()
        {
            // The zero-based index of the header column whose name mentions URL. With no header it
            // is the first cell starting with http, and -1 means none was found.
            Assert.Equal(1, UrlFileExtracter.GetUrlColumn(WriteFile("report.csv", "Id,Referring Page URL,Title\n1,https://e.example.com/,E\n")));
            Assert.Equal(2, UrlFileExtracter.GetUrlColumn(WriteFile("plain.csv", "1,E,https://e.example.com/\n")));
            Assert.Equal(-1, UrlFileExtracter.GetUrlColumn(WriteFile("none.csv", "a,b\nc,d\n")));
        }

        [Fact]
        public void XmlSitemapImporterReadsPlainGzipAndIndexSitemaps()
        {
            const string ns = "http://www.sitemaps.org/schemas/sitemap/0.9";
            // Builds a sitemap urlset with one url/loc entry per address.
            Func<string[], string> urlset = locs => "<?xml version=\"1.0\"?><urlset xmlns=\"" + ns + "\">" + string.Concat(locs.Select(l => "<url><loc>" + l + "</loc></url>")) + "</urlset>";
            // Declared before the using so the handler can read server.BaseUrl when it builds the
            // index.
            Loopback server = null;
            using (server = new Loopback(req =>
            {
                switch (req.Url.AbsolutePath)
                {
                    case "/sitemap.xml": return Reply.Text(urlset(new[] { "https://f.example.com/", "https://f.example.com/a" }), "application/xml");
                    case "/sitemap.xml.gz": return new Reply { Body = Gzip(urlset(new[] { "https://f.example.com/a", "https://f.example.com/gz" })), ContentType = "application/x-gzip" };
                    case "/index.xml": return Reply.Text("<?xml version=\"1.0\"?><sitemapindex xmlns=\"" + ns + "\"><sitemap><loc>" + server.BaseUrl + "sitemap.xml</loc></sitemap><sitemap><loc>" + server.BaseUrl + "missing.xml</loc></sitemap><sitemap><loc>" + server.BaseUrl + "sitemap.xml.gz</loc></sitemap></sitemapindex>", "application/xml");
                    // Other paths, including missing.xml named in the index, get null. The index
                    // import is still expected to return the other sitemaps' URLs.
                    default: return null;
                }
            }))
            {
                Assert.Equal(new[] { "https://f.example.com/", "https://f.example.com/a" }, Import(server.BaseUrl + "sitemap.xml"));
                Assert.Equal(new[] { "https://f.example.com/a", "https://f.example.com/gz" }, Import(server.BaseUrl + "sitemap.xml.gz"));
                // The merged list holds /a once even though both child sitemaps name it.
                Assert.Equal(new[] { "https://f.example.com/", "https://f.example.com/a", "https://f.example.com/gz" }, Import(server.BaseUrl + "index.xml"));
                // Requests carry a Referer of the loopback host's root, with no port.
                Assert.Equal("http://127.0.0.1/", server.Requests.Last().Headers["Referer"]);
            }
        }

        private static List<string> Import(string sitemapUrl)
        {
            List<string> found = null;
            var messages = new List<string>();
            // Finished receives the URL list, and Message is expected to report the import.
            new XmlSitemapImporter { Message = messages.Add, Finished = urls => found = urls }.ExtractUrls(sitemapUrl);
            Assert.Contains("Importing " + sitemapUrl, messages);
            // Sorted ordinally so the comparison does not depend on import order.
            return found.OrderBy(u => u, StringComparer.Ordinal).ToList();
        }

        private static byte[] Gzip(string text)
        {
            using (var buffer = new MemoryStream())
            {
                using (var gzip = new GZipStream(buffer, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                // The gzip stream is closed before ToArray so its final block reaches the buffer.
                return buffer.ToArray();
            }
        }

        [Fact]
        public void UserListsAreSavedAndReadBack()
        {
            // Entries are trimmed, lowercased and stripped of their scheme, and duplicates are
            // dropped. Fetch returns one entry per line, each ending in a newline.
            WhiteListClient.Save(new[] { "https://Good.example.com ", "good.example.com", "http://partner.example.org" });
            Assert.Equal("good.example.com" + Environment.NewLine + "partner.example.org" + Environment.NewLine, WhiteListClient.Fetch());
            var whiteList = new WhiteListClient();
            Assert.True(whiteList.IsInWhiteList(new Domain { Uri = new Uri("http://GOOD.example.com/") }));
            // Domain lookups match the host exactly, while Uri lookups also match subdomains. The
            // notgood.example.com case shows a subdomain must end at a dot, not just share a
            // suffix.
            Assert.False(whiteList.IsInWhiteList(new Domain { Uri = new Uri("http://blog.good.example.com/") }));
            Assert.True(whiteList.IsInWhiteList(new Uri("http://blog.good.example.com/")));
            Assert.False(whiteList.IsInWhiteList(new Uri("http://notgood.example.com/")));

            BlackListClient.Save(new[] { "http://Spam.example.net", "spam.example.net" });
            Assert.Equal("spam.example.net" + Environment.NewLine, BlackListClient.Fetch());
            Assert.True(new BlackListClient().IsInBlackList(new Domain { Uri = new Uri("https://spam.example.net/x") }));

            // Terms are trimmed, empty lines and exact duplicates are dropped, and tabs are
            // removed, so "acme\twidgets" becomes "acmewidgets".
            var terms = string.Join(Environment.NewLine, " Acme ", "Acme", "", "acme\twidgets");
            BrandedTermClient.Save(terms);
            GenericTermClient.Save(terms);
            MoneyTermsClient.Save(terms);
            Assert.Equal(new[] { "Acme", "acmewidgets" }, BrandedTermClient.Load());
            Assert.Equal(new[] { "Acme", "acmewidgets" }, GenericTermClient.Load());
            Assert.Equal(new[] { "Acme", "acmewidgets" }, MoneyTermsClient.Load());
        }

        [Fact]
        public void DisavowFileMatchesRootDomainsSubdomainsAndUrls()
        {
            // A comment line, a domain: entry for a root domain, a domain: entry for a subdomain,
            // and a full URL.
            var text = string.Join(Environment.NewLine, "# links we asked to remove", "domain:spam.com.au", "domain:www.spam.example.com", "https://blog.example.org/post?id=1");
            DisavowClient.Save(text);
            // FetchText returns the saved text unchanged, comment included.
            Assert.Equal(text, DisavowClient.FetchText());

            var disavow = new DisavowClient(new StringsValues());
            // Process reads the saved file into the lookups used below.
            disavow.Process();
            Assert.True(disavow.ContainsUris);
            Assert.True(disavow.IsRootDomainDisavowed(new Domain { RootDomain = "spam.com.au" }));
            Assert.False(disavow.IsRootDomainDisavowed(new Domain { RootDomain = "spam.example.com" }));
            Assert.True(disavow.IsSubDomainDisavowed(new Domain { Uri = new Uri("http://www.spam.example.com/") }));
            Assert.False(disavow.IsSubDomainDisavowed(new Domain { Uri = new Uri("http://spam.com.au/") }));
            Assert.True(disavow.IsUrlDisavowed(new Url("https://blog.example.org/post?id=1")));
            // URLs match exactly, query string included.
            Assert.False(disavow.IsUrlDisavowed(new Url("https://blog.example.org/post?id=2")));
        }

        [Fact]
        public void LinkRankerScoresLinksByTheFirstRuleThatApplies()
        {
            // The page's parent domain is a forum, which the forum rules here depend on.
            var page = new Url("http://forum.example.net/thread/1") { ParentDomain = new Domain { SiteType = Scrapers.SiteTypeEnum.Forum } };
            var links = new[]
            {
                new Link { NoFollow = true },
                new Link { AnchorTextType = AnchorTextTypeEnum.CommercialLongTail },
                new Link { AnchorTextType = AnchorTextTypeEnum.Url, LinkLocation = LinkLocationEnum.Footer },
                new Link { AnchorTextType = AnchorTextTypeEnum.Url }
            };
            // Each link gets the first rule that applies: nofollow comes before anchor type, and a
            // footer location before a plain forum link.
            foreach (var link in links)
                LinkRanker.ScoreLink(page, link, "example.com");
            Assert.Equal(new[] { LinkScore.Ignore, LinkScore.Unnatural, LinkScore.Suspect, LinkScore.Low }, links.Select(l => l.Score).ToArray());
            Assert.Equal(new[] { "Rel nofollow", "Forum link with commercial long tail anchor text", "Forum link in footer", "Forum link" }, links.Select(l => l.ScoreReason));

            // Only the checked domain and its subdomains are internal, not "notexample.net".
            var internalLink = new Link();
            // blog.example.net is a subdomain of the checked domain, so the link is internal.
            LinkRanker.ScoreLink(new Url("http://blog.example.net/") { ParentDomain = new Domain() }, internalLink, "example.net");
            Assert.Equal("Internal link", internalLink.ScoreReason);
            var outside = new Link();
            LinkRanker.ScoreLink(new Url("http://notexample.net/") { ParentDomain = new Domain() }, outside, "example.net");
            Assert.Equal(LinkScore.Review, outside.Score);
            Assert.Equal(LinkRanker.ReviewMessage, outside.ScoreReason);
            var footer = new Link { LinkLocation = LinkLocationEnum.Footer };
            // Scoring the same link twice still leaves the footer reason, so a score can be
            // recomputed.
            for (var i = 0; i < 2; i++)
                LinkRanker.ScoreLink(new Url("http://notexample.net/") { ParentDomain = new Domain() }, footer, "example.net");
            Assert.Equal("In footer", footer.ScoreReason);

            var listed = new Link();
            // With both Whitelist and Blacklist set, the whitelist wins.
            LinkRanker.ScoreLink(new Url("http://a.example.org/") { ParentDomain = new Domain { Whitelist = true, Blacklist = true } }, listed, "example.com");
            Assert.Equal(LinkScore.Whitelist, listed.Score);
        }
    }
}
