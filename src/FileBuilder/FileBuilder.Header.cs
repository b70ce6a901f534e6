/*
 * Builds the header row of a spreadsheet export by handing column titles to AddHeader in a fixed
 * sequence, with each group of titles gated by a flag or value in DataCollectorSettings.
 * CreateHeader first sets the static _rowIndex, which the whole partial FileBuilder class shares,
 * back to 1, then walks the groups from top to bottom. Seven URL-breakdown titles are always
 * passed first. Every later group depends on a setting, on the justHttpStatus argument, or on
 * whether the disavow client holds any URIs. Several domain-level and URL-level groups mirror each
 * other and read the same sub-flags, so one setting can change two groups at once.
 */
using System;

using FlexCel.Core;
using FlexCel.XlsAdapter;

using AltaRio.Core.MobilePageSpeed.Entities;
using AltaRio.Core.PageSpeed;
using AltaRio.Core.PageSpeed.Entities;

namespace AltaRio.Core.FileBuilder
{
    internal partial class FileBuilder
    {
        /// <summary>
        /// Adds one title per selected column, strictly in the order written here, so reordering
        /// calls or editing a condition changes the title sequence. The xls workbook is only passed
        /// through to AddHeader. justHttpStatus only removes the four content columns inside the
        /// HTTP block. disavowClient is read once, for ContainsUris. Both settings and
        /// disavowClient must be non-null: a null settings throws at the first flag check, after
        /// the seven fixed titles. A null disavowClient throws at the disavow check. In both cases
        /// the catch below ends the run at that point.
        /// </summary>
        private static void CreateHeader(DataCollectorSettings settings, XlsFile xls, bool justHttpStatus,
          LinkAnaylzer.DisavowClient disavowClient)
        {
            // Reset before any title is added, because _rowIndex is static and keeps whatever
            // value a previous build left in it.
            _rowIndex = 1;
            // Any exception from AddHeader, a settings read or the disavow check stops the
            // remaining groups from being added. Titles already passed stay in the workbook, and
            // the exception is caught below instead of reaching the caller.
            try
            {
                // These seven titles are unconditional and always come first, whatever the
                // settings, so the first seven columns have a stable layout.
                AddHeader(xls, "URL");
                AddHeader(xls, "DNS Safe URL");
                AddHeader(xls, "Path");
                AddHeader(xls, "Domain");
                AddHeader(xls, "Root Domain");
                AddHeader(xls, "TLD");
                AddHeader(xls, "Scheme");
                // IP lookups add seven columns: two name servers, country, the IP address with its
                // domain count, and the C block with its domain count.
                if (settings.CheckIpAddress)
                {
                    AddHeader(xls, "Name Server One");
                    AddHeader(xls, "Name Server Two");
                    AddHeader(xls, "Server Country");
                    AddHeader(xls, "IP Address");
                    AddHeader(xls, "Domains on IP Address");
                    AddHeader(xls, "IP Address C Block");
                    AddHeader(xls, "Domains on IP Address C Block");
                }
                // The HTTP group appears when URLs are downloaded or only their status is checked.
                // It adds five status columns, covering the final and the original URL. Example:
                // UrlCheckHttpStatus true with justHttpStatus true gives 5 columns; with
                // justHttpStatus false it gives 9.
                if ((settings.DownloadUrls()) || (settings.UrlCheckHttpStatus))
                {
                    AddHeader(xls, "HTTP Status Code");
                    AddHeader(xls, "HTTP Status");
                    AddHeader(xls, "Original URL");
                    AddHeader(xls, "Original HTTP Status Code");
                    AddHeader(xls, "Original HTTP Status");
                    // The content type, length, charset and encoding columns are left out when the
                    // caller asked for HTTP status only.
                    if (!justHttpStatus)
                    {
                        AddHeader(xls, "Content Type");
                        AddHeader(xls, "Content Length");
                        AddHeader(xls, "Charset");
                        AddHeader(xls, "Encoding");
                    }
                }
                // The malware and phishing check is a single column.
                if (settings.CheckMalware)
                {
                    AddHeader(xls, "Domain Malware and Phishing Status");
                }
                // The screen capture group is a single column holding the capture path.
                if (settings.ScreenCapture)
                {
                    AddHeader(xls, "Screen Capture Path");
                }
                // The site type group is also turned on by CheckLinkStatus, so a link status run
                // always gets these five columns even when SiteType is off.
                if ((settings.SiteType) || (settings.CheckLinkStatus))
                {
                    AddHeader(xls, "Site Type");
                    AddHeader(xls, "CMS");
                    AddHeader(xls, "Generator (meta)");
                    AddHeader(xls, "HTTP Server Header");
                    AddHeader(xls, "HTTP X-Powered By Header");
                }
                // The domain homepage Google index check and the URL-level check below each add a
                // value column followed by its error column. The two checks are independent and
                // can both appear.
                if (settings.DomainCheckGoogleIndex)
                {
                    AddHeader(xls, "Homepage Google Indexed");
                    AddHeader(xls, "Homepage Google Indexed Error");
                }
                if (settings.UrlCheckGoogleIndex)
                {
                    AddHeader(xls, "Google Indexed");
                    AddHeader(xls, "Google Indexed Error");
                }
                // The duplicate content group has 14 columns of its own: count, two snippets,
                // results and ten URL slots.
                if (settings.CheckDuplicateContent)
                {
                    // Word Count is added here only when readability is off, because the
                    // readability group adds its own Word Count. With either or both checks on,
                    // exactly one Word Count column exists. Example: both on gives 14 duplicate
                    // columns here and Word Count inside readability.
                    if (!settings.CheckReadability) AddHeader(xls, "Word Count");
                    AddHeader(xls, "Duplicate Content Count");
                    AddHeader(xls, "Duplicate Content Snippet 1");
                    AddHeader(xls, "Duplicate Content Snippet 2");
                    AddHeader(xls, "Duplicate Content Results");
                    AddHeader(xls, "Duplicate Content URL 1");
                    AddHeader(xls, "Duplicate Content URL 2");
                    AddHeader(xls, "Duplicate Content URL 3");
                    AddHeader(xls, "Duplicate Content URL 4");
                    AddHeader(xls, "Duplicate Content URL 5");
                    AddHeader(xls, "Duplicate Content URL 6");
                    AddHeader(xls, "Duplicate Content URL 7");
                    AddHeader(xls, "Duplicate Content URL 8");
                    AddHeader(xls, "Duplicate Content URL 9");
                    AddHeader(xls, "Duplicate Content URL 10");
                }
                // Bing outbound link stats add three columns: indexed pages, outbound links and
                // links per page.
                if (settings.BingOutLinkStats)
                {
                    AddHeader(xls, "Bing Indexed Pages");
                    AddHeader(xls, "Bing Outbound Links");
                    AddHeader(xls, "Bing Links Per Page");
                }
                // The disavow group depends on the client's contents rather than on a setting. A
                // client holding no URIs adds no columns, and a null client throws here and ends
                // the header early.
                if (disavowClient.ContainsUris)
                {
                    AddHeader(xls, "Disavowed");
                    AddHeader(xls, "Disavow Origin");
                }
                // Link status adds 17 columns. Its External Link Count and Internal Link Count
                // titles are the reason the readability group skips its own link count columns
                // when this flag is set.
                if (settings.CheckLinkStatus)
                {
                    AddHeader(xls, "Link Status");
                    AddHeader(xls, "Link Score");
                    AddHeader(xls, "Link Score Reason");
                    AddHeader(xls, "Target URL");
                    AddHeader(xls, "Anchor Text");
                    AddHeader(xls, "Anchor Text Distribution");
                    AddHeader(xls, "Anchor Type");
                    AddHeader(xls, "Link Type");
                    AddHeader(xls, "Link Location");
                    AddHeader(xls, "Rel NoFollow");
                    AddHeader(xls, "Meta NoFollow");
                    AddHeader(xls, "Meta NoIndex");
                    AddHeader(xls, "External Link Count");
                    AddHeader(xls, "Internal Link Count");
                    AddHeader(xls, "Total Page Link Count");
                    AddHeader(xls, "Total Domain on Links");
                    AddHeader(xls, "Total Domain on Links Percentage");
                }
                // Broken links always brings External Links with it. The else branch adds External
                // Links alone when only the external link count is wanted, so the title appears at
                // most once from this block.
                if (settings.UrlCheckBrokenLinks)
                {
                    AddHeader(xls, "Broken Links");
                    AddHeader(xls, "External Links");
                }
                else if (settings.UrlCheckExternalLinkCount)
                {
                    AddHeader(xls, "External Links");
                }
                // Readability adds 37 columns, plus 3 link count columns when link status is off,
                // so 37 or 40 in all. The columns cover page hash, lengths and ratio, title and
                // description, counts, ten top words, sentiment, five readability scores, image
                // and video counts, and author.
                if (settings.CheckReadability)
                {
                    AddHeader(xls, "Hash");
                    AddHeader(xls, "HTML Length");
                    AddHeader(xls, "Text Length");
                    AddHeader(xls, "Text to HTML Ratio");
                    AddHeader(xls, "Title");
                    AddHeader(xls, "Title Length");
                    AddHeader(xls, "Description");
                    AddHeader(xls, "Description Length");
                    // When readability is on, this is the only Word Count column, because the
                    // duplicate content group skips its own copy.
                    AddHeader(xls, "Word Count");
                    AddHeader(xls, "Sentence Count");
                    AddHeader(xls, "Header Count");
                    AddHeader(xls, "Paragraph Count");
                    AddHeader(xls, "Reading Time");
                    // Ten fixed slots for the top words, always added in full when readability is
                    // on.
                    AddHeader(xls, "Word 1");
                    AddHeader(xls, "Word 2");
                    AddHeader(xls, "Word 3");
                    AddHeader(xls, "Word 4");
                    AddHeader(xls, "Word 5");
                    AddHeader(xls, "Word 6");
                    AddHeader(xls, "Word 7");
                    AddHeader(xls, "Word 8");
                    AddHeader(xls, "Word 9");
                    AddHeader(xls, "Word 10");
                    AddHeader(xls, "Sentiment");
                    AddHeader(xls, "Sentiment Score");
                    AddHeader(xls, "Dale-Chall Score");
                    AddHeader(xls, "Flesch Kincaid Grade Level");
                    AddHeader(xls, "Flesch Kincaid Reading Ease Score");
                    AddHeader(xls, "Flesch Kincaid Reading Ease");
                    AddHeader(xls, "Gunning Fog Score");
                    AddHeader(xls, "Smog Index");
                    AddHeader(xls, "Images");
                    AddHeader(xls, "Images with Alt");
                    AddHeader(xls, "Images without Alt");
                    AddHeader(xls, "Videos");
                    // These three link count columns are only added when link status is off. When
                    // it is on, the link status group already supplies the external and internal
                    // counts, under a total titled Total Page Link Count.
                    if (!settings.CheckLinkStatus)
                    {
                        AddHeader(xls, "External Link Count");
                        AddHeader(xls, "Internal Link Count");
                        AddHeader(xls, "Total Link Count");
                    }
                    AddHeader(xls, "Author");
                    AddHeader(xls, "Author URL");
                }
                // Each uClassify sub-flag only counts when CheckUClassify is set; with the parent
                // off, they add nothing. With every sub-flag on, the group adds 5 + 2 + 1 + 3 + 2
                // + 2 = 15 columns.
                if (settings.CheckUClassify)
                {
                    if (settings.UClassifyTopics)
                    {
                        AddHeader(xls, "uClassify Topic 1");
                        AddHeader(xls, "uClassify Topic 2");
                        AddHeader(xls, "uClassify Topic 3");
                        AddHeader(xls, "uClassify Topic 4");
                        AddHeader(xls, "uClassify Topic 5");
                    }
                    if (settings.UClassifySentiment)
                    {
                        AddHeader(xls, "uClassify Sentiment Positive");
                        AddHeader(xls, "uClassify Sentiment Negative");
                    }
                    if (settings.UClassifyLanguage)
                    {
                        AddHeader(xls, "uClassify Language");
                    }
                    if (settings.UClassifyAge)
                    {
                        AddHeader(xls, "uClassify Age 1");
                        AddHeader(xls, "uClassify Age 2");
                        AddHeader(xls, "uClassify Age 3");
                    }
                    if (settings.UClassifyMood)
                    {
                        AddHeader(xls, "uClassify Mood Happy");
                        AddHeader(xls, "uClassify Mood Upset");
                    }
                    if (settings.UClassifyTonality)
                    {
                        AddHeader(xls, "uClassify Tonality Personal");
                        AddHeader(xls, "uClassify Tonality Corporate");
                    }
                }
                // Scraped data always takes ten fixed slots, Data 1 to Data 10, when scraping is
                // on.
                if (settings.ScrapeData)
                {
                    AddHeader(xls, "Data 1");
                    AddHeader(xls, "Data 2");
                    AddHeader(xls, "Data 3");
                    AddHeader(xls, "Data 4");
                    AddHeader(xls, "Data 5");
                    AddHeader(xls, "Data 6");
                    AddHeader(xls, "Data 7");
                    AddHeader(xls, "Data 8");
                    AddHeader(xls, "Data 9");
                    AddHeader(xls, "Data 10");
                }
                // The Analytics group adds 16 columns: status, segment, and fourteen traffic and
                // page metrics.
                if (settings.CheckAnalytics)
                {
                    AddHeader(xls, "GA Status");
                    AddHeader(xls, "GA Segment");
                    AddHeader(xls, "GA Users");
                    AddHeader(xls, "GA New Users");
                    AddHeader(xls, "GA Sessions");
                    AddHeader(xls, "GA % New Sessions");
                    AddHeader(xls, "GA Bounce Rate");
                    AddHeader(xls, "GA Entrances");
                    AddHeader(xls, "GA Entrance Rate");
                    AddHeader(xls, "GA Page Views");
                    AddHeader(xls, "GA Page Views per Session");
                    AddHeader(xls, "GA Unique Page Views");
                    AddHeader(xls, "GA Average Time on Page");
                    AddHeader(xls, "GA Exits");
                    AddHeader(xls, "GA Exit Rate");
                    AddHeader(xls, "GA Page Value");
                }
                // Search Analytics adds 6 summary columns, then 10 keywords with 6 columns each:
                // name, clicks, impressions, CTR, position and search volume. That makes 6 + 10 ×
                // 6 = 66 columns, in keyword-major order.
                if (settings.CheckSearchAnalytics)
                {
                    AddHeader(xls, "Search Analytics Filter");
                    AddHeader(xls, "Total Keywords (SA)");
                    AddHeader(xls, "Total Clicks (SA)");
                    AddHeader(xls, "Total Impressions (SA)");
                    AddHeader(xls, "Average CTR % (SA)");
                    AddHeader(xls, "Average Position (SA)");
                    // Each keyword block repeats the same six-title pattern. Adding or removing a
                    // per-keyword column means changing all ten blocks to keep the pattern
                    // aligned.
                    AddHeader(xls, "Keyword 1 (SA)");
                    AddHeader(xls, "Keyword 1 Clicks (SA)");
                    AddHeader(xls, "Keyword 1 Impressions (SA)");
                    AddHeader(xls, "Keyword 1 CTR % (SA)");
                    AddHeader(xls, "Keyword 1 Position (SA)");
                    AddHeader(xls, "Keyword 1 Search Volume");
                    AddHeader(xls, "Keyword 2 (SA)");
                    AddHeader(xls, "Keyword 2 Clicks (SA)");
                    AddHeader(xls, "Keyword 2 Impressions (SA)");
                    AddHeader(xls, "Keyword 2 CTR % (SA)");
                    AddHeader(xls, "Keyword 2 Position (SA)");
                    AddHeader(xls, "Keyword 2 Search Volume");
                    AddHeader(xls, "Keyword 3 (SA)");
                    AddHeader(xls, "Keyword 3 Clicks (SA)");
                    AddHeader(xls, "Keyword 3 Impressions (SA)");
                    AddHeader(xls, "Keyword 3 CTR % (SA)");
                    AddHeader(xls, "Keyword 3 Position (SA)");
                    AddHeader(xls, "Keyword 3 Search Volume");
                    AddHeader(xls, "Keyword 4 (SA)");
                    AddHeader(xls, "Keyword 4 Clicks (SA)");
                    AddHeader(xls, "Keyword 4 Impressions (SA)");
                    AddHeader(xls, "Keyword 4 CTR % (SA)");
                    AddHeader(xls, "Keyword 4 Position (SA)");
                    AddHeader(xls, "Keyword 4 Search Volume");
                    AddHeader(xls, "Keyword 5 (SA)");
                    AddHeader(xls, "Keyword 5 Clicks (SA)");
                    AddHeader(xls, "Keyword 5 Impressions (SA)");
                    AddHeader(xls, "Keyword 5 CTR % (SA)");
                    AddHeader(xls, "Keyword 5 Position (SA)");
                    AddHeader(xls, "Keyword 5 Search Volume");
                    AddHeader(xls, "Keyword 6 (SA)");
                    AddHeader(xls, "Keyword 6 Clicks (SA)");
                    AddHeader(xls, "Keyword 6 Impressions (SA)");
                    AddHeader(xls, "Keyword 6 CTR % (SA)");
                    AddHeader(xls, "Keyword 6 Position (SA)");
                    AddHeader(xls, "Keyword 6 Search Volume");
                    AddHeader(xls, "Keyword 7 (SA)");
                    AddHeader(xls, "Keyword 7 Clicks (SA)");
                    AddHeader(xls, "Keyword 7 Impressions (SA)");
                    AddHeader(xls, "Keyword 7 CTR % (SA)");
                    AddHeader(xls, "Keyword 7 Position (SA)");
                    AddHeader(xls, "Keyword 7 Search Volume");
                    AddHeader(xls, "Keyword 8 (SA)");
                    AddHeader(xls, "Keyword 8 Clicks (SA)");
                    AddHeader(xls, "Keyword 8 Impressions (SA)");
                    AddHeader(xls, "Keyword 8 CTR % (SA)");
                    AddHeader(xls, "Keyword 8 Position (SA)");
                    AddHeader(xls, "Keyword 8 Search Volume");
                    AddHeader(xls, "Keyword 9 (SA)");
                    AddHeader(xls, "Keyword 9 Clicks (SA)");
                    AddHeader(xls, "Keyword 9 Impressions (SA)");
                    AddHeader(xls, "Keyword 9 CTR % (SA)");
                    AddHeader(xls, "Keyword 9 Position (SA)");
                    AddHeader(xls, "Keyword 9 Search Volume");
                    AddHeader(xls, "Keyword 10 (SA)");
                    AddHeader(xls, "Keyword 10 Clicks (SA)");
                    AddHeader(xls, "Keyword 10 Impressions (SA)");
                    AddHeader(xls, "Keyword 10 CTR % (SA)");
                    AddHeader(xls, "Keyword 10 Position (SA)");
                    AddHeader(xls, "Keyword 10 Search Volume");
                }
                // Alexa adds traffic, rank and links columns.
                if (settings.CheckAlexa)
                {
                    AddHeader(xls, "Alexa Traffic");
                    AddHeader(xls, "Alexa Rank");
                    AddHeader(xls, "Alexa Links");
                }
                // The homepage PageRank check is a single column. The URL-level PageRank further
                // down is a separate flag.
                if (settings.DomainCheckPageRank)
                {
                    AddHeader(xls, "Homepage PageRank");
                }
                // Domain Majestic adds 5 base columns. It adds 14 extended columns when not in
                // basic mode and an access token is set, and 6 topical trust flow columns under
                // the condition below. That gives 5 to 25 columns.
                if (settings.DomainCheckMajesticSeo)
                {
                    AddHeader(xls, "Domain Majestic Status");
                    AddHeader(xls, "Domain Majestic CitationFlow");
                    AddHeader(xls, "Domain Majestic TrustFlow");
                    AddHeader(xls, "Domain Majestic Ext Back Links");
                    AddHeader(xls, "Domain Majestic Ref Domains");
                    // Both parts must hold. Example: MajesticSeoBasic false with an empty token
                    // adds no extended columns, and MajesticSeoBasic true with a token also adds
                    // none.
                    if ((!settings.MajesticSeoBasic) &&
                        (!string.IsNullOrEmpty(settings.MajesticSeoAccessToken)))
                    {
                        AddHeader(xls, "Domain Majestic TrustMetric");
                        AddHeader(xls, "Domain Majestic Indexed URLs");
                        AddHeader(xls, "Domain Majestic Ref IPs");
                        AddHeader(xls, "Domain Majestic Ref Sub Nets");
                        AddHeader(xls, "Domain Majestic Ref Domains EDU");
                        AddHeader(xls, "Domain Majestic Ext Back Links EDU");
                        AddHeader(xls, "Domain Majestic Ref Domains GOV");
                        AddHeader(xls, "Domain Majestic Ext Back Links GOV");
                        AddHeader(xls, "Domain Majestic Ref Domains EDU Exact");
                        AddHeader(xls, "Domain Majestic Ext BackLinks EDU Exact");
                        AddHeader(xls, "Domain Majestic Ref Domains GOV Exact");
                        AddHeader(xls, "Domain Majestic Ext BackLinks GOV Exact");
                        AddHeader(xls, "Domain Majestic Out Domains External");
                        AddHeader(xls, "Domain Majestic Out Links External");
                    }
                    // The && binds tighter than ||, so this reads as (token set and topical flag
                    // on) or token empty. Example: an empty token shows the topical columns
                    // whatever MajesticSeoTopicalTrustFlow says; a non-empty token with the flag
                    // off hides them.
                    if ((!string.IsNullOrEmpty(settings.MajesticSeoAccessToken)) && (settings.MajesticSeoTopicalTrustFlow) ||
                        (string.IsNullOrEmpty(settings.MajesticSeoAccessToken)))
                    {
                        AddHeader(xls, "Domain Topical Trust Flow Topic 1");
                        AddHeader(xls, "Domain Topical Trust Flow Topic 1 Value");
                        AddHeader(xls, "Domain Topical Trust Flow Topic 2");
                        AddHeader(xls, "Domain Topical Trust Flow Topic 2 Value");
                        AddHeader(xls, "Domain Topical Trust Flow Topic 3");
                        AddHeader(xls, "Domain Topical Trust Flow Topic 3 Value");
                    }
                }
                // The Free Moz rate gives 4 columns. Other rates give 6, plus 20 more when not
                // basic. The error column is always added, so totals are 5, 7 or 27.
                if (settings.DomainCheckMozscape)
                {
                    // The Free branch never reads MozscapeBasic and never adds the Links or
                    // Subdomain MozRank columns. Switching rate therefore changes both the column
                    // count and which titles appear between Page Authority and MozRank.
                    if (settings.MozRate == ThirdPartyMetrics.MozApi.MozRate.Free)
                    {
                        AddHeader(xls, "Domain Mozscape Domain Authority");
                        AddHeader(xls, "Domain Mozscape Page Authority");
                        AddHeader(xls, "Domain Mozscape External Equity Links");
                        AddHeader(xls, "Domain Mozscape MozRank");
                    }
                    else
                    {
                        AddHeader(xls, "Domain Mozscape Domain Authority");
                        AddHeader(xls, "Domain Mozscape Page Authority");
                        AddHeader(xls, "Domain Mozscape External Equity Links");
                        AddHeader(xls, "Domain Mozscape Links");
                        AddHeader(xls, "Domain Mozscape MozRank");
                        AddHeader(xls, "Domain Mozscape Subdomain MozRank");
                        if (!settings.MozscapeBasic)
                        {
                            AddHeader(xls, "Domain Mozscape MozTrust");
                            AddHeader(xls, "Domain Mozscape Spam Score");
                            AddHeader(xls, "Domain Mozscape Subdomain External Links");
                            AddHeader(xls, "Domain Mozscape RootDomain External Links");
                            AddHeader(xls, "Domain Mozscape Juice Passing Links");
                            AddHeader(xls, "Domain Mozscape Subdomains Linking");
                            AddHeader(xls, "Domain Mozscape Root Domains Linking");
                            AddHeader(xls, "Domain Mozscape Subdomain Subdomains Linking");
                            AddHeader(xls, "Domain Mozscape Root Domain Root Domains Linking");
                            AddHeader(xls, "Domain Mozscape RootDomain MozRank");
                            AddHeader(xls, "Domain Mozscape Subdomain MozTrust");
                            AddHeader(xls, "Domain Mozscape Root Domain MozTrust");
                            AddHeader(xls, "Domain Mozscape External MozRank");
                            AddHeader(xls, "Domain Mozscape Subdomain External Domain Linking Juice");
                            AddHeader(xls, "Domain Mozscape Root Domain External Domain Juice");
                            AddHeader(xls, "Domain Mozscape Subdomain Domain Juice");
                            AddHeader(xls, "Domain Mozscape Root Domain DomainJuice");
                            AddHeader(xls, "Domain Mozscape Links to Subdomain");
                            AddHeader(xls, "Domain Mozscape Links to Root Domain");
                            AddHeader(xls, "Domain Mozscape Root Domains Linking to Subdomain");
                        }
                    }
                    // The error column closes the Moz group in every branch, so it is always that
                    // group's last title.
                    AddHeader(xls, "Domain Mozscape Error");
                }
                // Domain Ahrefs adds 3 base columns, 18 more unless AhrefsBasic is set, and a
                // closing error column. That gives 4 or 22 columns.
                if (settings.CheckAhrefsDomain)
                {
                    AddHeader(xls, "Domain Ahrefs Rating");
                    AddHeader(xls, "Domain Ahrefs Backlinks");
                    AddHeader(xls, "Domain Ahrefs Ref Domains");
                    if (!settings.AhrefsBasic)
                    {
                        AddHeader(xls, "Domain Ahrefs Ref Pages");
                        AddHeader(xls, "Domain Ahrefs Pages");
                        AddHeader(xls, "Domain Ahrefs Text");
                        AddHeader(xls, "Domain Ahrefs Image");
                        AddHeader(xls, "Domain Ahrefs Sitewide");
                        AddHeader(xls, "Domain Ahrefs Not Sitewide");
                        AddHeader(xls, "Domain Ahrefs Nofollow");
                        AddHeader(xls, "Domain Ahrefs Dofollow");
                        AddHeader(xls, "Domain Ahrefs Redirect");
                        AddHeader(xls, "Domain Ahrefs Canonical");
                        AddHeader(xls, "Domain Ahrefs Gov");
                        AddHeader(xls, "Domain Ahrefs Edu");
                        AddHeader(xls, "Domain Ahrefs Html Pages");
                        AddHeader(xls, "Domain Ahrefs Links Internal");
                        AddHeader(xls, "Domain Ahrefs Links External");
                        AddHeader(xls, "Domain Ahrefs Ref Class C");
                        AddHeader(xls, "Domain Ahrefs Ref IPs");
                        AddHeader(xls, "Domain Ahrefs Linked Root Domains");
                    }
                    AddHeader(xls, "Domain Ahrefs Error");
                }
                // PinterestShares controls the pins column here and in the URL social metrics
                // group alike, while the total shares column is always added once the group is on.
                if (settings.DomainCheckSocialMetrics)
                {
                    if (settings.PinterestShares)
                    {
                        AddHeader(xls, "Homepage Pinterest Pins");
                    }
                    AddHeader(xls, "Homepage Total Shares");
                }
                // The URL-level PageRank check is a single column, independent of the homepage
                // check above.
                if (settings.UrlCheckPageRank)
                {
                    AddHeader(xls, "URL PageRank");
                }
                // URL Majestic mirrors the domain group title for title. It reads the same
                // MajesticSeoBasic, token and topical settings, so those three settings always
                // shape both groups identically when both are on.
                if (settings.UrlCheckMajesticSeo)
                {
                    AddHeader(xls, "URL Majestic Status");
                    AddHeader(xls, "URL Majestic CitationFlow");
                    AddHeader(xls, "URL Majestic TrustFlow");
                    AddHeader(xls, "URL Majestic Ext Back Links");
                    AddHeader(xls, "URL Majestic Ref Domains");
                    if ((!settings.MajesticSeoBasic) &&
                        (!string.IsNullOrEmpty(settings.MajesticSeoAccessToken)))
                    {
                        AddHeader(xls, "URL Majestic TrustMetric");
                        AddHeader(xls, "URL Majestic Indexed URLs");
                        AddHeader(xls, "URL Majestic Ref IPs");
                        AddHeader(xls, "URL Majestic Ref Sub Nets");
                        AddHeader(xls, "URL Majestic Ref Domains EDU");
                        AddHeader(xls, "URL Majestic Ext Back Links EDU");
                        AddHeader(xls, "URL Majestic Ref Domains GOV");
                        AddHeader(xls, "URL Majestic Ext Back Links GOV");
                        AddHeader(xls, "URL Majestic Ref Domains EDU Exact");
                        AddHeader(xls, "URL Majestic Ext BackLinks EDU Exact");
                        AddHeader(xls, "URL Majestic Ref Domains GOV Exact");
                        AddHeader(xls, "URL Majestic Ext BackLinks GOV Exact");
                        AddHeader(xls, "URL Majestic Out Domains External");
                        AddHeader(xls, "URL Majestic Out Links External");
                    }
                    // This uses the same precedence as the domain check: the topical columns
                    // appear when the token is empty, or when it is set and the topical flag is
                    // on.
                    if ((!string.IsNullOrEmpty(settings.MajesticSeoAccessToken)) && (settings.MajesticSeoTopicalTrustFlow) ||
                        (string.IsNullOrEmpty(settings.MajesticSeoAccessToken)))
                    {
                        AddHeader(xls, "URL Topical Trust Flow Topic 1");
                        AddHeader(xls, "URL Topical Trust Flow Topic 1 Value");
                        AddHeader(xls, "URL Topical Trust Flow Topic 2");
                        AddHeader(xls, "URL Topical Trust Flow Topic 2 Value");
                        AddHeader(xls, "URL Topical Trust Flow Topic 3");
                        AddHeader(xls, "URL Topical Trust Flow Topic 3 Value");
                    }
                }
                // URL Moz mirrors the domain group and reads the same MozRate and MozscapeBasic.
                // Both groups therefore switch between the 5, 7 and 27 column layouts together.
                if (settings.UrlCheckMozscape)
                {
                    if (settings.MozRate == ThirdPartyMetrics.MozApi.MozRate.Free)
                    {
                        AddHeader(xls, "URL Mozscape Domain Authority");
                        AddHeader(xls, "URL Mozscape Page Authority");
                        AddHeader(xls, "URL Mozscape External Equity Links");
                        AddHeader(xls, "URL Mozscape MozRank");
                    }
                    else
                    {
                        AddHeader(xls, "URL Mozscape Domain Authority");
                        AddHeader(xls, "URL Mozscape Page Authority");
                        AddHeader(xls, "URL Mozscape External Equity Links");
                        AddHeader(xls, "URL Mozscape Links");
                        AddHeader(xls, "URL Mozscape MozRank");
                        AddHeader(xls, "URL Mozscape Subdomain MozRank");
                        if (!settings.MozscapeBasic)
                        {
                            AddHeader(xls, "URL Mozscape MozTrust");
                            AddHeader(xls, "URL Mozscape Spam Score");
                            AddHeader(xls, "URL Mozscape Subdomain External Links");
                            AddHeader(xls, "URL Mozscape RootDomain External Links");
                            AddHeader(xls, "URL Mozscape Juice Passing Links");
                            AddHeader(xls, "URL Mozscape Subdomains Linking");
                            AddHeader(xls, "URL Mozscape Root Domains Linking");
                            AddHeader(xls, "URL Mozscape Subdomain Subdomains Linking");
                            AddHeader(xls, "URL Mozscape Root Domain Root Domains Linking");
                            AddHeader(xls, "URL Mozscape RootDomain MozRank");
                            AddHeader(xls, "URL Mozscape Subdomain MozTrust");
                            AddHeader(xls, "URL Mozscape Root Domain MozTrust");
                            AddHeader(xls, "URL Mozscape External MozRank");
                            AddHeader(xls, "URL Mozscape Subdomain External Domain Linking Juice");
                            AddHeader(xls, "URL Mozscape Root Domain External Domain Juice");
                            AddHeader(xls, "URL Mozscape Subdomain Domain Juice");
                            AddHeader(xls, "URL Mozscape Root Domain DomainJuice");
                            AddHeader(xls, "URL Mozscape Links to Subdomain");
                            AddHeader(xls, "URL Mozscape Links to Root Domain");
                            AddHeader(xls, "URL Mozscape Root Domains Linking to Subdomain");
                        }
                    }
                    AddHeader(xls, "URL Mozscape Error");
                }
                // URL Ahrefs shares AhrefsBasic with the domain group, giving 4 or 22 columns and
                // ending with its own error column.
                if (settings.CheckAhrefsUrl)
                {
                    AddHeader(xls, "URL Ahrefs Rating");
                    AddHeader(xls, "URL Ahrefs Backlinks");
                    AddHeader(xls, "URL Ahrefs Ref Domains");
                    if (!settings.AhrefsBasic)
                    {
                        AddHeader(xls, "URL Ahrefs Ref Pages");
                        AddHeader(xls, "URL Ahrefs Pages");
                        AddHeader(xls, "URL Ahrefs Text");
                        AddHeader(xls, "URL Ahrefs Image");
                        AddHeader(xls, "URL Ahrefs Sitewide");
                        AddHeader(xls, "URL Ahrefs Not Sitewide");
                        AddHeader(xls, "URL Ahrefs Nofollow");
                        AddHeader(xls, "URL Ahrefs Dofollow");
                        AddHeader(xls, "URL Ahrefs Redirect");
                        AddHeader(xls, "URL Ahrefs Canonical");
                        AddHeader(xls, "URL Ahrefs Gov");
                        AddHeader(xls, "URL Ahrefs Edu");
                        AddHeader(xls, "URL Ahrefs Html Pages");
                        AddHeader(xls, "URL Ahrefs Links Internal");
                        AddHeader(xls, "URL Ahrefs Links External");
                        AddHeader(xls, "URL Ahrefs Ref Class C");
                        AddHeader(xls, "URL Ahrefs Ref IPs");
                        AddHeader(xls, "URL Ahrefs Linked Root Domains");
                    }
                    AddHeader(xls, "URL Ahrefs Error");
                }
                // The URL social metrics group has the same shape as the homepage one, with an
                // optional pins column followed by total shares.
                if (settings.UrlCheckSocialMetrics)
                {
                    if (settings.PinterestShares)
                    {
                        AddHeader(xls, "URL Pinterest Pins");
                    }
                    AddHeader(xls, "URL Total Shares");
                }
                // The mobile friendly group adds ten columns: verdict, score, seven issue columns
                // and the URL that was tested.
                if (settings.CheckMobileFriendly)
                {
                    AddHeader(xls, "Mobile Friendly");
                    AddHeader(xls, "Mobile Friendly Score");
                    AddHeader(xls, "Uses Incompatible Plugins");
                    AddHeader(xls, "Content Wider Than Screen");
                    AddHeader(xls, "Links Too Close Together");
                    AddHeader(xls, "Text Too Small To Read");
                    AddHeader(xls, "Mobile Viewport Not Set");
                    AddHeader(xls, "Robots.txt Blocked Resources");
                    AddHeader(xls, "Resources Failed");
                    AddHeader(xls, "Mobile Friendly Url");
                }
                // The mobile PageSpeed group adds 18 fixed columns: device, score, five field,
                // five origin and six lab titles. These are followed by one column per value in
                // PageSpeedTitles.Titles, in its enumeration order, and then the tested URL.
                if (settings.UrlCheckMobilePageSpeed)
                {
                    AddHeader(xls, "PageSpeed Device");
                    AddHeader(xls, "Mobile Speed Score");

                    // field data
                    AddHeader(xls, "CrUX - Field Data Overall");
                    AddHeader(xls, "CrUX - Field Data FCP");
                    AddHeader(xls, "CrUX - Field Data FCP Timing (90th Percentile)");
                    AddHeader(xls, "CrUX - Field Data FID");
                    AddHeader(xls, "CrUX - Field Data FID Timing (95th Percentile)");

                    // origin data
                    AddHeader(xls, "CrUX - Origin Overall");
                    AddHeader(xls, "CrUX - Origin FCP");
                    AddHeader(xls, "CrUX - Origin FCP Timing (90th Percentile)");
                    AddHeader(xls, "CrUX - Origin FID");
                    AddHeader(xls, "CrUX - Origin FID Timing (95th Percentile)");

                    // lab data
                    AddHeader(xls, "Lab Data - First Contentful Paint (s)");
                    AddHeader(xls, "Lab Data - First Meaningful Paint (s)");
                    AddHeader(xls, "Lab Data - Speed Index (s)");
                    AddHeader(xls, "Lab Data - First CPU Idle (s)");
                    AddHeader(xls, "Lab Data - Time to Interactive (s)");
                    AddHeader(xls, "Lab Data - Estimated Input Latency (ms)");

                    // headers
                    foreach ( string heading in PageSpeedTitles.Titles.Values )
                        AddHeader(xls, heading);

                    AddHeader(xls, "PageSpeed Mobile Url");
                }
                // The desktop group uses the same titles as the mobile group, except for the score
                // and URL titles. With both flags on, the device, CrUX, lab and Titles headings
                // appear twice in the row.
                if (settings.UrlCheckDesktopPageSpeed)
                {
                    AddHeader(xls, "PageSpeed Device");
                    AddHeader(xls, "Desktop Speed Score");

                    // field data
                    AddHeader(xls, "CrUX - Field Data Overall");
                    AddHeader(xls, "CrUX - Field Data FCP");
                    AddHeader(xls, "CrUX - Field Data FCP Timing (90th Percentile)");
                    AddHeader(xls, "CrUX - Field Data FID");
                    AddHeader(xls, "CrUX - Field Data FID Timing (95th Percentile)");

                    // origin data
                    AddHeader(xls, "CrUX - Origin Overall");
                    AddHeader(xls, "CrUX - Origin FCP");
                    AddHeader(xls, "CrUX - Origin FCP Timing (90th Percentile)");
                    AddHeader(xls, "CrUX - Origin FID");
                    AddHeader(xls, "CrUX - Origin FID Timing (95th Percentile)");

                    // lab data
                    AddHeader(xls, "Lab Data - First Contentful Paint (s)");
                    AddHeader(xls, "Lab Data - First Meaningful Paint (s)");
                    AddHeader(xls, "Lab Data - Speed Index (s)");
                    AddHeader(xls, "Lab Data - First CPU Idle (s)");
                    AddHeader(xls, "Lab Data - Time to Interactive (s)");
                    AddHeader(xls, "Lab Data - Estimated Input Latency (ms)");

                    // headers
                    foreach (string heading in PageSpeedTitles.Titles.Values)
                        AddHeader(xls, heading);

                    AddHeader(xls, "PageSpeed Desktop Url");
                }
                // Each network flag is shared by the domain and URL social network groups, so one
                // network switch adds a column to each group that is on.
                if (settings.DomainCheckSocialNetworks)
                {
                    if (settings.TwitterAccounts) AddHeader(xls, "Domain Twitter Profile");
                    if (settings.GoogleAccounts) AddHeader(xls, "Domain Google Plus Profile");
                    if (settings.FacebookAccounts) AddHeader(xls, "Domain Facebook Profile");
                    if (settings.LinkedInAccounts) AddHeader(xls, "Domain LinkedIn Profile");
                    if (settings.PinterestAccounts) AddHeader(xls, "Domain Pinterest Profile");
                    if (settings.YouTubeAccounts) AddHeader(xls, "Domain Youtube Profile");
                    if (settings.InstagramAccounts) AddHeader(xls, "Domain Instagram Profile");
                }
                if (settings.UrlCheckSocialNetworks)
                {
                    if (settings.TwitterAccounts) AddHeader(xls, "Url Twitter Profile");
                    if (settings.GoogleAccounts) AddHeader(xls, "Url Google Plus Profile");
                    if (settings.FacebookAccounts) AddHeader(xls, "Url Facebook Profile");
                    if (settings.LinkedInAccounts) AddHeader(xls, "Url LinkedIn Profile");
                    if (settings.PinterestAccounts) AddHeader(xls, "Url Pinterest Profile");
                    if (settings.YouTubeAccounts) AddHeader(xls, "Url Youtube Profile");
                    if (settings.InstagramAccounts) AddHeader(xls, "Url Instagram Profile");
                }
                // The domain email group pairs each discovered page URL with the addresses found
                // on it, after the homepage addresses, for seventeen titles in all.
                if (settings.DomainCheckEmailAddresses)
                {
                    AddHeader(xls, "Homepage Email Addresses");
                    AddHeader(xls, "About URL");
                    AddHeader(xls, "About URL Email Addresses");
                    AddHeader(xls, "Contact URL");
                    AddHeader(xls, "Contact URL Email Addresses");
                    AddHeader(xls, "Write for Us URL");
                    AddHeader(xls, "Write for Us URL Email Addresses");
                    AddHeader(xls, "Feedback URL");
                    AddHeader(xls, "Feedback URL Emails");
                    AddHeader(xls, "Support URL ");
                    AddHeader(xls, "Support URL Emails");
                    AddHeader(xls, "Help URL");
                    AddHeader(xls, "Help URL Emails");
                    AddColumn(xls, "Privacy URL");
                    AddHeader(xls, "Privacy URL Emails");
                    AddHeader(xls, "Terms URL");
                    AddHeader(xls, "Terms URL Emails");
                }
                // The URL email column is placed between the two domain email checks. This puts
                // All Email Addresses after it whenever both flags are on.
                if (settings.UrlCheckEmailAddresses)
                {
                    AddHeader(xls, "URL Email Addresses");
                }
                // This reuses DomainCheckEmailAddresses so that the combined address column comes
                // last among the email columns rather than inside the domain block.
                if (settings.DomainCheckEmailAddresses)
                {
                    AddHeader(xls, "All Email Addresses");
                }
                // Copyscape adds a match count and a URL column.
                if (settings.CheckCopyscape)
                {
                    AddHeader(xls, "Copyscape Count");
                    AddHeader(xls, "Copyscape URL");
                }
                // SEMRush adds nine columns: domain, rank, organic and Adwords keywords, traffic
                // and cost, and the database used.
                if (settings.SEMRush)
                {
                    AddHeader(xls, "SEMRush Domain");
                    AddHeader(xls, "SEMRush Rank");
                    AddHeader(xls, "SEMRush Organic Keywords");
                    AddHeader(xls, "SEMRush Organic Traffic");
                    AddHeader(xls, "SEMRush Organic Cost");
                    AddHeader(xls, "SEMRush Adwords Keywords");
                    AddHeader(xls, "SEMRush Adwords Traffic");
                    AddHeader(xls, "SEMRush Adwords Cost");
                    AddHeader(xls, "SEMRush Database");
                }
                // A full Whois check adds eleven columns. The else branch adds only the email
                // column when just Whois emails are wanted, so that title appears at most once.
                if (settings.CheckWhois)
                {
                    AddHeader(xls, "Whois Registered");
                    AddHeader(xls, "Whois Error");
                    AddHeader(xls, "Whois Root Domain");
                    AddHeader(xls, "Whois Contact Name");
                    AddHeader(xls, "Whois Email Addresses");
                    AddHeader(xls, "Whois Expiry Date");
                    AddHeader(xls, "Whois Created Date");
                    AddHeader(xls, "Whois Name Server One");
                    AddHeader(xls, "Whois Name Server Two");
                    AddHeader(xls, "Whois Registrar");
                    AddHeader(xls, "Whois Record");
                }
                else if (settings.CheckWhoisEmails)
                {
                    AddHeader(xls, "Whois Email Addresses");
                }
                // The robots check adds nine columns, covering robots.txt rules, robots tag counts
                // and values, the meta and HTTP header directives, and canonical from the header
                // and the head.
                if (settings.CheckRobotsFile)
                {
                    AddHeader(xls, "Robots.txt Disallowed");
                    AddHeader(xls, "Robots.txt Noindex");
                    AddHeader(xls, "No. Robots Tags");
                    AddHeader(xls, "Robots Noindex");
                    AddHeader(xls, "Robots Nofollow");
                    AddHeader(xls, "Robots Meta");
                    AddHeader(xls, "Robots HTTP Header");
                    AddHeader(xls, "Canonical HTTP Header");
                    AddHeader(xls, "Canonical Head");
                }
                // The archive history check adds the Wayback Machine entry count and the first and
                // last dates.
                if (settings.CheckArchiveHistory)
                {
                    AddHeader(xls, "Wayback Machine Entries");
                    AddHeader(xls, "Wayback Machine From");
                    AddHeader(xls, "Wayback Machine To");
                }
                // The domain history check adds two columns, name server changes and drops. It is
                // the last group, so these titles always end the row when present.
                if (settings.CheckDomainHistory)
                {
                    AddHeader(xls, "Domain Name Server Changes");
                    AddHeader(xls, "Domain Drops");
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

    }
}
