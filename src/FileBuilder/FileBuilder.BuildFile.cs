/*
 * Builds an Excel workbook of backlink results for a list of domains, saves it and returns the
 * path it was saved to. When link status is checked, a first pass writes disavow, whitelist and
 * blacklist flags and each domain's share of all links onto the domains. The same pass fills a
 * label-to-count summary map and a map of lower-cased anchor texts to their percentages. Every URL
 * is then flattened into (domain, URL, link) rows, IP-sharing counts are set if asked, and the
 * rows go to a Summary sheet, an All sheet and one sheet per category; otherwise a Results sheet,
 * plus a keyword sheet when search analytics is on, is written. The static row and column cursors
 * are reset at the start and again before rows are written to each sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AltaRio.Core.Google;
using AltaRio.Core.LinkAnaylzer;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.FileBuilder
{
    internal partial class FileBuilder
    {
        /// <summary>
        /// Row cursor for the sheet being written. It is static, so one value is shared by every
        /// call of BuildFile, and BuildFile sets it to 0 before anything else.
        /// </summary>
        private static int _rowIndex;
        /// <summary>
        /// Column cursor paired with _rowIndex; BuildFile starts it at 1 while the row cursor
        /// starts at 0.
        /// </summary>
        private static int _columnIndex;

        /// <summary>
        /// The domains and their URLs are changed in place: disavow flags, list flags, link
        /// percentages and IP-sharing counts are written onto them. A non-empty prependingFile is
        /// merged into the workbook by CombineFiles before saving. The result is the path
        /// SaveFileSafely returns, or saveFilePath as passed in if an exception is raised before
        /// the save.
        /// </summary>
        internal static string BuildFile(Licensing.License license, IStrings strings, DataCollectorSettings settings, string saveFilePath, IList<Domain> domains, IList<string> originalUrls, string prependingFile = null)
        {
            // The whole build runs inside this try, so an exception goes to ErrorReportingClient
            // instead of the caller. The caller still gets a path back, with no guarantee that a
            // file was written there.
            try
            {
                // The cursors are static, so a previous call leaves them wherever its last sheet
                // ended; they must be reset before any header or row is written.
                _rowIndex = 0;
                _columnIndex = 1;

                // Sum of Domain.TotalLinks over all domains, built during the list checks. It is
                // the denominator for each domain's TotalLinksPercentage and also gates the whole
                // tally pass.
                var totalLinks = 0;

                // Lower-cased anchor text mapped to its share of all non-empty anchor texts. It
                // stays empty unless link status is checked and totalLinks is positive, and it is
                // handed to every row writer and to CombineFiles.
                var anchorTextPercentages = new Dictionary<string, decimal>();

                // Label-to-count map for the Summary sheet, empty when link status is not checked.
                // Labels are added with Add, so adding the same label twice would throw; later
                // updates go through the indexer or IncrementStatistic.
                var summaryDictionary = new Dictionary<string, int>();

                // Created in both modes, but Process is called only on the link-status path.
                // CreateHeader and AddDataRowsToSheet receive it either way.
                var disavowClient = new DisavowClient(strings);

                // Flattened output rows: one tuple per link found, or a single tuple with a null
                // link for a URL with no links, so every URL yields at least one row.
                var allResultsTuple = new List<Tuple<Domain, Url, Link>>();

                // Computed once and passed to every header and row writer, so all sheets use the
                // same setting.
                var justHttpStatus = settings.JustHttpStatus();

                // The true argument lets FlexCel overwrite an existing file when the workbook is
                // saved.
                var xls = new XlsFile(true);

                // This branch only enriches the domains and fills the summary and anchor-text
                // maps; no sheet is created until after the all-links loop further down.
                if (settings.CheckLinkStatus)
                {
                    summaryDictionary.Add("Domains", domains.Count);

                    // Counts every URL of every domain, skipped ones included.
                    var totalUrlsCount = domains.SelectMany(domain => domain.Urls).Count();
                    summaryDictionary.Add("URLs", totalUrlsCount);

                    // Nothing in this method changes these two; only URLs Skipped is updated in
                    // the tally loop.
                    summaryDictionary.Add("URLs Not Processed", 0);
                    summaryDictionary.Add("URLs Profiled", 0);
                    summaryDictionary.Add("URLs Skipped", 0);

                    // Counts every entry in LinksFound across all URLs. The percentages below use
                    // the separate Domain.TotalLinks values instead, so the two figures come from
                    // different sources.
                    var allLinksCount = domains.SelectMany(f => f.Urls, (domain, url) => new { domain, url }).SelectMany(b => b.url.LinksFound, (b, link) => link).Count();
                    summaryDictionary.Add("Total Links", allLinksCount);

                    // These placeholders make sure both keys exist even when the domain index
                    // check is off.
                    summaryDictionary.Add("Domains Indexed", 0);
                    summaryDictionary.Add("Domains Not Indexed", 0);

                    if (settings.DomainCheckGoogleIndex)
                    {
                        var indexedCount = 0;
                        var notIndexedCount = 0;

                        foreach (var domain in domains)
                        {
                            // Only a GoogleIndexed value of true counts as indexed; false and null
                            // both go to Not Indexed, so the two counts always add up to the
                            // number of domains.
                            if (domain.GoogleIndexed == true) indexedCount++;
                            else notIndexedCount++;
                        }

                        summaryDictionary["Domains Indexed"] = indexedCount;
                        summaryDictionary["Domains Not Indexed"] = notIndexedCount;
                    }

                    summaryDictionary.Add("URLs Indexed", 0);
                    summaryDictionary.Add("URLs Not Indexed", 0);

                    if (settings.UrlCheckGoogleIndex)
                    {
                        var indexedCount = 0;
                        var notIndexedCount = 0;

                        foreach (var domain in domains)
                        {
                            foreach (var url in domain.Urls)
                            {
                                // Same rule per URL. Example: 6 URLs, 4 of them true and 2 false
                                // or null, give URLs Indexed 4 and URLs Not Indexed 2.
                                if (url.GoogleIndexed == true) indexedCount++;
                                else notIndexedCount++;
                            }
                        }

                        summaryDictionary["URLs Indexed"] = indexedCount;
                        summaryDictionary["URLs Not Indexed"] = notIndexedCount;
                    }

                    // prefil these values
                    summaryDictionary.Add("Domains Found", 0);
                    // The found and not-found counts are filled in only when totalLinks is
                    // positive; otherwise these zeros are what the Summary shows.
                    summaryDictionary.Add("Domains Not Found", 0);

                    summaryDictionary.Add("URLs Found", 0);
                    summaryDictionary.Add("URLs Not Found", 0);

                    // Nothing in this method updates the Score keys; they keep these values unless
                    // a method that receives the dictionary changes them.
                    summaryDictionary.Add("Score Not Processed", 0);
                    summaryDictionary.Add("Score None", 0);
                    summaryDictionary.Add("Score Ignore", 0);
                    summaryDictionary.Add("Score Review", 0);
                    summaryDictionary.Add("Score Low", 0);
                    summaryDictionary.Add("Score Optimized", 0);
                    summaryDictionary.Add("Score Suspect", 0);
                    summaryDictionary.Add("Score Unnatural", 0);
                    summaryDictionary.Add("Score Whitelist", 0);
                    summaryDictionary.Add("Score Blacklist", 0);

                    // Location keys are tallied once per link by LinkLocation; Location Not
                    // Processed is tallied once per skipped URL instead.
                    summaryDictionary.Add("Location Advert", 0);
                    summaryDictionary.Add("Location Bio", 0);
                    summaryDictionary.Add("Location Comments", 0);
                    summaryDictionary.Add("Location Content", 0);
                    summaryDictionary.Add("Location Footer", 0);
                    summaryDictionary.Add("Location Header", 0);
                    summaryDictionary.Add("Location Post", 0);
                    summaryDictionary.Add("Location Profile", 0);
                    summaryDictionary.Add("Location Sidebar", 0);
                    summaryDictionary.Add("Location Signature", 0);
                    summaryDictionary.Add("Location Trackback", 0);
                    summaryDictionary.Add("Location Unknown", 0);
                    summaryDictionary.Add("Location Not Processed", 0);

                    // Anchor-type keys follow the same scheme: once per link by AnchorTextType,
                    // and Not Processed once per skipped URL.
                    summaryDictionary.Add("Anchor Type Not Processed", 0);
                    summaryDictionary.Add("Anchor Type Not Checked", 0);
                    summaryDictionary.Add("Anchor Type Unknown", 0);
                    summaryDictionary.Add("Anchor Type None", 0);
                    summaryDictionary.Add("Anchor Type Generic", 0);
                    summaryDictionary.Add("Anchor Type Brand", 0);
                    summaryDictionary.Add("Anchor Type Branded", 0);
                    summaryDictionary.Add("Anchor Type Branded Long Tail", 0);
                    summaryDictionary.Add("Anchor Type Commercial", 0);
                    summaryDictionary.Add("Anchor Type Commercial Long Tail", 0);
                    summaryDictionary.Add("Anchor Type Url", 0);
                    summaryDictionary.Add("Anchor Type Alt Text", 0);
                    summaryDictionary.Add("Anchor Type No Alt Text", 0);
                    summaryDictionary.Add("Anchor Type Long Tail", 0);

                    // Link-type keys are tallied by LinkType; the switch in the tally loop touches
                    // only the types it has a case for.
                    summaryDictionary.Add("Link Type Not Processed", 0);
                    summaryDictionary.Add("Link Type Text", 0);
                    summaryDictionary.Add("Link Type Image", 0);
                    summaryDictionary.Add("Link Type 301 Redirect", 0);
                    summaryDictionary.Add("Link Type 302 Redirect", 0);

                    // Must run before ContainsUris and the IsRootDomainDisavowed,
                    // IsSubDomainDisavowed and IsUrlDisavowed calls below.
                    disavowClient.Process();

                    if (disavowClient.ContainsUris)
                    {
                        foreach (var domain in domains)
                        {
                            // The root domain is checked first. The subdomain check runs only when
                            // that result is not true, so a domain whose root is disavowed keeps
                            // whatever DisavowedSubDomain value it already had.
                            domain.DisavowedRootDomain = disavowClient.IsRootDomainDisavowed(domain);

                            if (domain.DisavowedRootDomain != true)
                            {
                                domain.DisavowedSubDomain = disavowClient.IsSubDomainDisavowed(domain);
                            }

                            // A match on either level marks every URL of the domain as disavowed
                            // without any per-URL lookup. Only when neither matches is each URL
                            // checked on its own.
                            if (domain.DisavowedRootDomain == true || domain.DisavowedSubDomain == true)
                            {
                                // if the root domain or sub domain is disavowed then all URLs from the domain are disavowed

                                foreach (var url in domain.Urls)
                                {
                                    url.Disavowed = true;
                                }
                            }
                            else
                            {
                                // check just the URLs
                                foreach (var url in domain.Urls)
                                {
                                    url.Disavowed = disavowClient.IsUrlDisavowed(url);
                                }
                            }
                        }
                    }

                    WhiteListClient whiteListClient = null;
                    BlackListClient blackListClient = null;

                    // A failure to construct either client is swallowed. That client stays null,
                    // its count stays 0, and its check is skipped for every domain.
                    try
                    {
                        whiteListClient = new WhiteListClient();
                    }
                    catch { }

                    try
                    {
                        blackListClient = new BlackListClient();
                    }
                    catch { }

                    var blackCount = 0;
                    if (blackListClient != null) blackCount = blackListClient.Domains.Count;

                    var whiteCount = 0;
                    if (whiteListClient != null) whiteCount = whiteListClient.Domains.Count;

                    // check white and blacklist
                    foreach (var domain in domains)
                    {
                        // The larger list is checked first, and a true result there stops the
                        // second check, whose flag keeps its prior value. Example: 500 blacklisted
                        // against 20 whitelisted domains means blacklist first. Equal counts,
                        // including both 0, go to the whitelist first.
                        if (blackCount > whiteCount)
                        {
                            // look in the black list 1st

                            if (blackListClient != null) domain.Blacklist = blackListClient.IsInBlackList(domain);
                            if (whiteListClient != null && domain.Blacklist != true) domain.Whitelist = whiteListClient.IsInWhiteList(domain);
                        }
                        else
                        {
                            // look in the white list first

                            if (whiteListClient != null) domain.Whitelist = whiteListClient.IsInWhiteList(domain);
                            if (blackListClient != null && domain.Whitelist != true) domain.Blacklist = blackListClient.IsInBlackList(domain);
                        }

                        // Summed in the same pass as the list checks, so the following loop has
                        // the full total before computing any share.
                        totalLinks += domain.TotalLinks;
                    }

                    // now do another loop to calculate percentages
                    foreach (var domain in domains)
                    {
                        // Requiring both values to be positive also avoids division by zero; a
                        // domain with no links keeps its existing TotalLinksPercentage. Example:
                        // 30 of 120 total links gives 25.
                        if (domain.TotalLinks > 0 && totalLinks > 0)
                        {
                            domain.TotalLinksPercentage = ((decimal)domain.TotalLinks / totalLinks) * 100m;
                        }                        
                    }

                    // anchor text            
                    var totalAnchorText = 0;
                    // Counts each lower-cased anchor text across all processed links; the counts
                    // are converted into anchorTextPercentages once the loop ends.
                    var anchorTextUseCounts = new Dictionary<string, int>();

                    // When no domain reports any links, the found and not-found counts stay at the
                    // 0 they were given above. anchorTextPercentages also stays empty.
                    if (totalLinks > 0)
                    {
                        // Local counters written to the summary after the loop. A domain counts as
                        // found when at least one of its non-skipped URLs has links.
                        var domainsFoundCount = 0;
                        var domainsNotFoundCount = 0;
                        var urlsFoundCount = 0;
                        var urlsNotFoundCount = 0;

                        foreach (var domain in domains)
                        {
                            var urlsFoundPerDomain = 0;

                            foreach (var url in domain.Urls)
                            {
                                // A skipped URL counts toward neither URLs Found nor URLs Not
                                // Found, and none of its links are tallied; instead, the four
                                // not-processed labels are tallied once for the URL.
                                if (url.Skipped)
                                {
                                    IncrementStatistic(summaryDictionary, "Link Type Not Processed");
                                    IncrementStatistic(summaryDictionary, "Location Not Processed");
                                    IncrementStatistic(summaryDictionary, "Anchor Type Not Processed");
                                    IncrementStatistic(summaryDictionary, "URLs Skipped");
                                }
                                else if (url.LinksFound.Count == 0)
                                {
                                    // A processed URL where no link was found.
                                    urlsNotFoundCount++;
                                }
                                else
                                {
                                    urlsFoundCount++;
                                    // This per-domain counter only decides below whether the
                                    // domain counts as found.
                                    urlsFoundPerDomain++;

                                    foreach (var link in url.LinksFound)
                                    {
                                        // Each link is tallied under one link-type, one location
                                        // and one anchor-type label. An enum value with no case
                                        // adds nothing to the summary.
                                        switch (link.LinkType)
                                        {
                                            case LinkTypeEnum.Text:
                                                IncrementStatistic(summaryDictionary, "Link Type Text");
                                                break;
                                            case LinkTypeEnum.Image:
                                                IncrementStatistic(summaryDictionary, "Link Type Image");
                                                break;
                                            case LinkTypeEnum.JavaScript:
                                                IncrementStatistic(summaryDictionary, "Link Type JavaScript");
                                                break;
                                            case LinkTypeEnum.Mention:
                                                IncrementStatistic(summaryDictionary, "Link Type Mention");
                                                break;
                                            case LinkTypeEnum.ThreeZeroOneRedirect:
                                                IncrementStatistic(summaryDictionary, "Link Type 301 Redirect");
                                                break;
                                            case LinkTypeEnum.ThreeZeroTwoRedirect:
                                                IncrementStatistic(summaryDictionary, "Link Type 302 Redirect");
                                                break;
                                        }


                                        switch (link.LinkLocation)
                                        {
                                            case LinkLocationEnum.Unknown:
                                                IncrementStatistic(summaryDictionary, "Location Unknown");
                                                break;
                                            case LinkLocationEnum.Header:
                                                IncrementStatistic(summaryDictionary, "Location Header");
                                                break;
                                            case LinkLocationEnum.Content:
                                                IncrementStatistic(summaryDictionary, "Location Content");
                                                break;
                                            case LinkLocationEnum.Sidebar:
                                                IncrementStatistic(summaryDictionary, "Location Sidebar");
                                                break;
                                            case LinkLocationEnum.Footer:
                                                IncrementStatistic(summaryDictionary, "Location Footer");
                                                break;
                                            case LinkLocationEnum.Comments:
                                                IncrementStatistic(summaryDictionary, "Location Comments");
                                                break;
                                            case LinkLocationEnum.Trackback:
                                                IncrementStatistic(summaryDictionary, "Location Trackback");
                                                break;
                                            case LinkLocationEnum.Bio:
                                                IncrementStatistic(summaryDictionary, "Location Bio");
                                                break;
                                            case LinkLocationEnum.Advert:
                                                IncrementStatistic(summaryDictionary, "Location Advert");
                                                break;
                                            case LinkLocationEnum.Signature:
                                                IncrementStatistic(summaryDictionary, "Location Signature");
                                                break;
                                            case LinkLocationEnum.Post:
                                                IncrementStatistic(summaryDictionary, "Location Post");
                                                break;
                                            case LinkLocationEnum.Profile:
                                                IncrementStatistic(summaryDictionary, "Location Profile");
                                                break;
                                        }

                                        switch (link.AnchorTextType)
                                        {
                                            case AnchorTextTypeEnum.NotChecked:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Not Checked");
                                                break;
                                            case AnchorTextTypeEnum.Unknown:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Unknown");
                                                break;
                                            case AnchorTextTypeEnum.None:
                                                IncrementStatistic(summaryDictionary, "Anchor Type None");
                                                break;
                                            case AnchorTextTypeEnum.Generic:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Generic");
                                                break;
                                            case AnchorTextTypeEnum.Brand:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Brand");
                                                break;
                                            case AnchorTextTypeEnum.Branded:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Branded");
                                                break;
                                            case AnchorTextTypeEnum.BrandedLongTail:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Branded Long Tail");
                                                break;
                                            case AnchorTextTypeEnum.Commercial:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Commercial");
                                                break;
                                            case AnchorTextTypeEnum.CommercialLongTail:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Commercial Long Tail");
                                                break;
                                            case AnchorTextTypeEnum.Url:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Url");
                                                break;
                                            case AnchorTextTypeEnum.AltText:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Alt Text");
                                                break;
                                            case AnchorTextTypeEnum.NoAltText:
                                                IncrementStatistic(summaryDictionary, "Anchor Type No Alt Text");
                                                break;
                                            case AnchorTextTypeEnum.LongTail:
                                                IncrementStatistic(summaryDictionary, "Anchor Type Long Tail");
                                                break;
                                        }

                                        // Null or empty anchor text is left out of both the
                                        // per-text counts and totalAnchorText, so the percentages
                                        // are shares of links that carry text.
                                        if (!string.IsNullOrEmpty(link.AnchorText))
                                        {
                                            // Lower-casing merges case variants, so "Buy Now" and
                                            // "buy now" share one count and one percentage.
                                            var text = link.AnchorText.ToLower();
                                            if (anchorTextUseCounts.ContainsKey(text))
                                            {
                                                var val = anchorTextUseCounts[text];
                                                anchorTextUseCounts[text] = val + 1;
                                            }
                                            else
                                            {
                                                anchorTextUseCounts.Add(text, 1);
                                            }

                                            totalAnchorText++;
                                        }
                                    }
                                }
                            }

                            // A domain whose URLs were all skipped, or all had no links, lands in
                            // Domains Not Found.
                            if (urlsFoundPerDomain > 0)
                            {
                                domainsFoundCount++;
                            }
                            else
                            {
                                domainsNotFoundCount++;
                            }
                        }

                        // Overwrites the zero placeholders added earlier.
                        summaryDictionary["Domains Found"] = domainsFoundCount;
                        summaryDictionary["Domains Not Found"] = domainsNotFoundCount;

                        summaryDictionary["URLs Found"] = urlsFoundCount;
                        summaryDictionary["URLs Not Found"] = urlsNotFoundCount;

                        // calc anchor text %
                        foreach (var key in anchorTextUseCounts.Keys)
                        {
                            if (totalAnchorText > 0 && !string.IsNullOrEmpty(key))
                            {
                                var val = anchorTextUseCounts[key];
                                if (val > 0)
                                {
                                    // Example: a text used 3 times out of 12 non-empty anchor
                                    // texts gives 25. Apart from decimal rounding, the percentages
                                    // over all keys sum to 100.
                                    var percentage = ((decimal) val/totalAnchorText)*100;
                                    anchorTextPercentages.Add(key, percentage);
                                }
                            }
                        }

                        // The raw counts are no longer needed once they have been turned into
                        // percentages.
                        anchorTextUseCounts.Clear();
                        anchorTextUseCounts = null;
                    }
                }

                // all links
                foreach (var domain in domains)
                {
                    // This loop runs in both modes, so allResultsTuple feeds the Results sheet as
                    // well as the link-status sheets.
                    foreach (var url in domain.Urls)
                    {
                        if (url.LinksFound.Count > 0)
                        {
                            allResultsTuple.AddRange(url.LinksFound.Select(link => new Tuple<Domain, Url, Link>(domain, url, link)));
                        }
                        else
                        {
                            // The null link keeps URLs with no links in the output; the None sheet
                            // later selects exactly these rows.
                            allResultsTuple.Add(new Tuple<Domain, Url, Link>(domain, url, null));
                        }
                    }

                }

                // Sets on each domain how many domains share its exact address and how many share
                // its C-class value.
                if (settings.CheckIpAddress)
                {
                    // Domains with an empty address or the literal "Not Found" are not grouped, so
                    // their sharing counts are left as they were. Example: three domains on one
                    // address each get 3.
                    foreach (var ip in domains.Where(d => !string.IsNullOrEmpty(d.IpAddress) && d.IpAddress != "Not Found").GroupBy(d => d.IpAddress))
                    {
                        // This looks up all domains, but for a usable address key it selects the
                        // same domains as the group itself.
                        var matching = domains.Where(d => d.IpAddress == ip.Key).ToList();
                        var ipCount = matching.Count;

                        foreach (var domain in matching)
                        {
                            domain.SharingIpAddress = ipCount;
                        }
                    }

                    // Grouped by C-class value, but the filter still tests IpAddress, so only
                    // domains with a usable address produce keys.
                    foreach (var ip in domains.Where(d => !string.IsNullOrEmpty(d.IpAddress) && d.IpAddress != "Not Found").GroupBy(d => d.IpAddressCClass))
                    {
                        // The count covers every domain in the full list whose IpAddressCClass
                        // equals the key, not just the filtered group.
                        var matching = domains.Where(d => d.IpAddressCClass == ip.Key).ToList();
                        var ipCount = matching.Count;

                        foreach (var domain in matching)
                        {
                            domain.SharingIpAddressCBlock = ipCount;
                        }
                    }
                }

                // Link-status mode uses ten sheets: 1 Summary, 2 All, 3 None, 4 Not Processed,
                // then one each for Ignore, Review, Low, Optimized, Suspect and Unnatural. Each
                // name after Summary carries its row count, and AddSummary runs only after every
                // category sheet has been filled.
                if (settings.CheckLinkStatus)
                {
                    // links
                    xls.NewFile(10, TExcelFileFormat.v2010);

                   xls.ActiveSheet = 1;
                   xls.SheetName = "Summary";

                   xls.ActiveSheet = 2;
                   // The count is the number of tuples, which includes one row per link-less URL.
                   xls.SheetName = "All (" + allResultsTuple.Count + ")";
                }
                else
                {
                    // just the domain analysis
                    var sheetCount = settings.CheckSearchAnalytics ? 2 : 1;
                    // Results goes on sheet 1; the second sheet exists only for the keyword
                    // opportunities written at the end.
                    xls.NewFile(sheetCount, TExcelFileFormat.v2010);

                    xls.ActiveSheet = 1;
                    xls.SheetName = "Results";

                    // In this mode the header is written here, before NewRow. In link-status mode
                    // each sheet gets its header below, after its cursors are reset.
                    CreateHeader(settings, xls, justHttpStatus, disavowClient);
                }

                // Called in both modes; in link-status mode the cursors are reset right after,
                // before any header or row is written.
                NewRow();

                // analytics
                var analyticsSegment = Google.GoogleAnalyticsClient.GaSegmentText(settings.AnalyticsSegment);

                // analyticsSegment, resolved once from settings.AnalyticsSegment just above, is
                // passed to every row writer and to CombineFiles.
                if (settings.CheckLinkStatus)
                {
                    // Switching the sheet and resetting the cursors must come before CreateHeader,
                    // so the header starts from fresh cursors on the new sheet.
                    xls.ActiveSheet = 2;
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);
                    // The All sheet gets every tuple, and it is the only sheet in this mode
                    // written with true as the second argument.
                    AddDataRowsToSheet(license, true, settings, allResultsTuple, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);

                    // add none
                    var noneResults = allResultsTuple.Where(w => w.Item3 == null).ToList();
                    // None holds any URL with no links, whether skipped or not.
                    xls.ActiveSheet = 3;
                    xls.SheetName = $@"None ({noneResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);
                    AddDataRowsToSheet(license, false, settings, noneResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);

                    // add not processed 
                    var notProcResults = allResultsTuple.Where(w => w.Item2.Skipped == true).ToList();
                    // This sheet selects by the URL's Skipped flag, so a skipped URL that has
                    // links contributes one row per link.
                    xls.ActiveSheet = 4;
                    xls.SheetName = $@"Not Processed ({notProcResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    // An empty category still gets its header, but no rows.
                    if (notProcResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, notProcResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add ignore 
                    var ignoreResults = allResultsTuple.Where(w => w.Item3 != null && w.Item3.Score == LinkScore.Ignore).ToList();
                    // Score sheets take only rows whose link has exactly that score. Rows with a
                    // null link never appear on them, and links with other scores appear only on
                    // All.
                    xls.ActiveSheet = 5;
                    xls.SheetName = $@"Ignore ({ignoreResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    if (ignoreResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, ignoreResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add review 
                    var reviewResults = allResultsTuple.Where(w => w.Item3 != null && w.Item3.Score == LinkScore.Review).ToList();
                    xls.ActiveSheet = 6;
                    xls.SheetName = $@"Review ({reviewResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    if (reviewResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, reviewResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add low 
                    var lowResults = allResultsTuple.Where(w => w.Item3 != null && w.Item3.Score == LinkScore.Low).ToList();
                    xls.ActiveSheet = 7;
                    xls.SheetName = $@"Low ({lowResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    if (lowResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, lowResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add optimized 
                    var optimizedResults = allResultsTuple.Where(w => w.Item3 != null && w.Item3.Score == LinkScore.Optimized).ToList();
                    xls.ActiveSheet = 8;
                    xls.SheetName = $@"Optimized ({optimizedResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    if (optimizedResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, optimizedResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add suspect 
                    var suspectResults = allResultsTuple.Where(w => w.Item3 != null && w.Item3.Score == LinkScore.Suspect).ToList();
                    xls.ActiveSheet = 9;
                    xls.SheetName = $@"Suspect ({suspectResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    if (suspectResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, suspectResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add unnatural 
                    var unnaturalResults = allResultsTuple.Where(w => w.Item3 != null && w.Item3.Score == LinkScore.Unnatural).ToList();
                    xls.ActiveSheet = 10;
                    xls.SheetName = $@"Unnatural ({unnaturalResults.Count})";
                    ResetRowAndColumnIndex();

                    CreateHeader(settings, xls, justHttpStatus, disavowClient);

                    if (unnaturalResults.Count > 0)
                    {
                        AddDataRowsToSheet(license, false, settings, unnaturalResults, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);
                    }

                    // add summary 
                    AddSummary(xls, summaryDictionary);
                }
                else
                {                    
                    // The Results header was already written before NewRow above; the cursors are
                    // reset here before the rows are added.
                    ResetRowAndColumnIndex();
                    AddDataRowsToSheet(license, true, settings, allResultsTuple, summaryDictionary, xls, justHttpStatus, disavowClient, anchorTextPercentages, analyticsSegment);

                    // optimization opportunities
                    if (settings.CheckSearchAnalytics)
                    {
                        ResetRowAndColumnIndex();
                        // Takes the domains rather than the flattened rows; CheckSearchAnalytics
                        // is the same setting that created the second sheet above.
                        AddKeywordOpportunities(xls, domains);
                    }
                }

                // combine?
                if (!string.IsNullOrEmpty(prependingFile))
                {
                    // A failure while combining is reported but not rethrown, so the workbook
                    // built so far is still saved.
                    try
                    {
                        // Receives the same rows, flags, percentages and summary map that were
                        // used for the sheets above.
                        CombineFiles(license, xls, prependingFile, allResultsTuple, settings, justHttpStatus,
                            disavowClient, anchorTextPercentages, analyticsSegment, summaryDictionary);
                    }
                    catch (Exception ex)
                    {
                        ErrorReportingClient.SendError(ex, license);
                    }
                }

                // Sheet 1 Active
                xls.ActiveSheet = 1;
                // Set after every sheet is written, with sheet 1 (Summary or Results) made active
                // just above, so that sheet is the one shown when the file opens.
                xls.OptionsCheckCompatibility = false;
                xls.PrintOptions = TPrintOptions.Orientation | TPrintOptions.NoPls;
                
                // save
                saveFilePath = SaveFileSafely(saveFilePath, xls, license);

                // Drops the large in-memory structures after the save; the domains passed in are
                // not cleared.
                summaryDictionary = null;
                allResultsTuple.Clear();
            }
            catch (Exception ex)
            {
                ErrorReportingClient.SendError(ex, license);
            }

            // Returns the path from SaveFileSafely, which may differ from the one requested, or
            // the argument unchanged if an exception came first.
            return saveFilePath;
        }
    }
}
