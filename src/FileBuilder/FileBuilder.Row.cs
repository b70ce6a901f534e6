/*
 * Writes one spreadsheet row into an XlsFile for a single URL, and for one of its found links when
 * there is one, using the URL's data and its Domain's data. AddColumn takes no position, so the
 * order of the calls alone decides which column each value lands in. The settings flags switch
 * whole column groups on or off. Most groups that have several states pad every branch to the same
 * number of cells, so rows built with the same settings stay aligned. When buildStats is true, the
 * method also scores the link and adds counts to the shared statistics dictionary.
 */
using FlexCel.Core;
using FlexCel.Render;
using FlexCel.XlsAdapter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace AltaRio.Core.FileBuilder
{
    internal partial class FileBuilder
    {
        /// <summary>
        /// Builds the row for one URL, or for one URL and link pair, by walking the column groups
        /// in a fixed order. Domain-level groups repeat the same domain values on every row of that
        /// domain. URL-level and link-level groups change per row. The anchorTextDistribution
        /// dictionary supplies the share of each lowercased anchor text. The analyticsSegment
        /// string is written as given into the analytics group. The statistics dictionary is
        /// changed only through IncrementStatistic, and only when buildStats is true.
        /// </summary>
        private static void AddDataRow(Licensing.License license, bool buildStats, DataCollectorSettings settings, Url url, Dictionary<string, int> statistics, XlsFile xls, Domain domain, bool justHttpStatus, LinkAnaylzer.DisavowClient disavowClient, LinkAnaylzer.Link link, Dictionary<string, decimal> anchorTextDistribution, string analyticsSegment)
        {
            // Any exception thrown while the row is built is caught by the empty catch at the end
            // of the method. It is not rethrown or logged. The row keeps the cells already
            // written, the cells after the failing one are never written, and the caller receives
            // no signal that the row is short.
            try
            {
                // The local uri is only used to cut the scheme and host off the full URL when the
                // path column is built.
                Uri uri = url.Uri;
                // The statistics counters are touched only on the pass where buildStats is set.
                // Each URL is counted exactly once, on its first row (its first link, or none), as
                // either profiled or skipped.
                if (buildStats && link == url.LinksFound.FirstOrDefault())
                {
                    if (url.Skipped)
                    {
                        IncrementStatistic(statistics, "URLs Not Processed");
                    }
                    else
                    {
                        IncrementStatistic(statistics, "URLs Profiled");
                    }
                }
                AddColumn(xls, Url.ConvertFromPunycode(url.Uri));
                AddColumn(xls, Url.ConvertToPunycode(url.Uri));
                AddColumn(xls, url.Uri.ToString().Replace((uri.Scheme + "://") + uri.Host, string.Empty));
                AddColumn(xls, url.Domain);
                AddColumn(xls, domain.RootDomain);
                // Tld carries a leading dot, which is stripped only for display, so ".co.uk" is
                // written as "co.uk". A null Tld stays null through the null-conditional call. The
                // domain-history check further down compares against the dotted form.
                AddColumn(xls, domain.Tld?.TrimStart(new char[] { '.' }));
                AddColumn(xls, url.Uri.Scheme);
                // The IP group always writes seven cells: two name servers, country, the IP
                // address, the count of sites sharing that address, the C-class address and the
                // count sharing that block. Null sharing counts are written as 0.
                if (settings.CheckIpAddress)
                {
                    AddColumn(xls, domain.DnsNameServerOne);
                    AddColumn(xls, domain.DnsNameServerTwo);
                    AddColumn(xls, domain.Country);
                    AddIpAddressCell(xls, domain.IpAddress);
                    AddColumn(xls, domain.SharingIpAddress ?? 0);
                    AddIpAddressCell(xls, domain.IpAddressCClass);
                    AddColumn(xls, domain.SharingIpAddressCBlock ?? 0);
                }
                // The HTTP group appears when URLs are downloaded or only status-checked. It has
                // two status pairs (current and original), and each pair always fills two cells: a
                // numeric code and a label, or the same "Not Processed" text twice. Skipped takes
                // precedence over a missing status.
                if (settings.DownloadUrls() || settings.UrlCheckHttpStatus)
                {
                    if (url.Skipped)
                    {
                        AddColumn(xls, "Not Processed - Over Max URLs Per Domain");
                        AddColumn(xls, "Not Processed - Over Max URLs Per Domain");
                    }
                    else if (!url.HttpStatus.HasValue)
                    {
                        AddColumn(xls, "Not Processed - Not Downloaded");
                        AddColumn(xls, "Not Processed - Not Downloaded");
                    }
                    else
                    {
                        // Casting the HttpStatusCode enum gives the numeric code, so
                        // HttpStatusCode.NotFound is written as 404. The label cell that follows
                        // uses the enum name passed through Title.
                        AddColumn(xls, (int)url.HttpStatus.Value);
                        // Redirects and ordinary statuses both get the title-cased enum name as
                        // their label. Only RequestEntityTooLarge (413) gets its own label.
                        if ((url.Redirect302Link ?? false) || (url.Redirect301Link ?? false))
                        {
                            AddColumn(xls, Title(url.HttpStatus.ToString()));
                        }
                        else if (url.HttpStatus.Value == HttpStatusCode.RequestEntityTooLarge)
                        {
                            AddColumn(xls, "Page Size Too Large");
                        }
                        else
                        {
                            AddColumn(xls, Title(url.HttpStatus.ToString()));
                        }
                    }
                    // The imported URL sits between the two status pairs. The original-status pair
                    // uses the same precedence as the current one: a skipped URL first, then a
                    // status that is present, then "Not Downloaded" when the original status is
                    // null.
                    AddColumn(xls, url.ImportedUrl);
                    if (url.Skipped)
                    {
                        AddColumn(xls, "Not Processed - Over Max URLs Per Domain");
                        AddColumn(xls, "Not Processed - Over Max URLs Per Domain");
                    }
                    else if (url.OriginalHttpStatus.HasValue)
                    {
                        AddColumn(xls, (int)url.OriginalHttpStatus.Value);
                        // The original-status label for 413 is the shorter "Too Large", while the
                        // current-status pair uses "Page Size Too Large" for the same code.
                        if (url.OriginalHttpStatus.Value == HttpStatusCode.RequestEntityTooLarge)
                        {
                            AddColumn(xls, "Too Large");
                        }
                        else
                        {
                            AddColumn(xls, Title(url.OriginalHttpStatus.ToString()));
                        }
                    }
                    else
                    {
                        AddColumn(xls, "Not Processed - Not Downloaded");
                        AddColumn(xls, "Not Processed - Not Downloaded");
                    }
                    // When justHttpStatus is true, the four content columns (type, length,
                    // charset, encoding) are left out entirely, not written blank. Rows built with
                    // and without this flag therefore have different widths.
                    if (!justHttpStatus)
                    {
                        AddColumn(xls, url.ContentType);
                        // Any length below 1, such as -1 or 0, is written as 0, so the cell never
                        // holds a negative number.
                        if (url.ContentLength < 1L)
                        {
                            AddColumn(xls, 0);
                        }
                        else
                        {
                            AddColumn(xls, url.ContentLength);
                        }
                        AddColumn(xls, url.Charset);
                        // The encoding is written as its WebName, for example "utf-8" for
                        // Encoding.UTF8. A null Encoding still writes a cell, passing null, so
                        // that the column count stays the same.
                        if (url.Encoding != null)
                        {
                            AddColumn(xls, url.Encoding.WebName);
                        }
                        else
                        {
                            AddColumn(xls, null);
                        }
                    }
                }
                if (settings.CheckMalware)
                {
                    // A null or empty malware result is shown as "Not Checked". Any other result
                    // text goes through Title.
                    if (string.IsNullOrEmpty(domain.MalwareResult))
                    {
                        AddColumn(xls, "Not Checked");
                    }
                    else
                    {
                        AddColumn(xls, Title(domain.MalwareResult));
                    }
                }
                if (settings.ScreenCapture)
                {
                    // Only a 200 status gets the capture path. Any other status, including a
                    // missing one, gets a failure text. Because the status is formatted as an
                    // enum, 404 shows as "Check Failed - HTTP Status NotFound". A null status
                    // leaves the text ending in "HTTP Status ".
                    if (url.HttpStatus == HttpStatusCode.OK)
                    {
                        AddColumn(xls, url.ScreenCapturePath);
                    }
                    else
                    {
                        AddColumn(xls, string.Format("Check Failed - HTTP Status {0}", url.HttpStatus));
                    }
                }
                // The site-type group is written when either SiteType or CheckLinkStatus is set.
                // It holds five cells: site type, CMS, generator, server and X-Powered-By.
                if (settings.SiteType || settings.CheckLinkStatus)
                {
                    AddColumn(xls, Title(url.GetSiteType().ToString()));
                    AddColumn(xls, url.GetCms());
                    // A value of "-" in the domain's generator, server or X-Powered-By field is
                    // written as an empty cell. Any other value, including null, is written as is.
                    if (domain.Generator == "-")
                    {
                        AddColumn(xls, "");
                    }
                    else
                    {
                        AddColumn(xls, domain.Generator);
                    }
                    if (domain.Server == "-")
                    {
                        AddColumn(xls, "");
                    }
                    else
                    {
                        AddColumn(xls, domain.Server);
                    }
                    if (domain.XPoweredBy == "-")
                    {
                        AddColumn(xls, "");
                    }
                    else
                    {
                        AddColumn(xls, domain.XPoweredBy);
                    }
                }
                // The domain index check writes two cells in every state. A skipped URL or a check
                // that never started gets a status text and a blank. Otherwise the first cell is
                // the indexed count or an error, and the second is GoogleIndexedResultsError.
                if (settings.DomainCheckGoogleIndex)
                {
                    if (url.Skipped)
                    {
                        AddColumn(xls, "Not Checked - Over Max URLs Per Domain");
                        AddColumn(xls, "");
                    }
                    else if (!domain.GoogleIndexedStarted.HasValue)
                    {
                        AddColumn(xls, "Not Checked");
                        AddColumn(xls, "");
                    }
                    else
                    {
                        // A null count with a null or empty error is reported as "Connection
                        // Failed". With a non-empty error, the error text itself is written
                        // instead.
                        if (domain.GoogleIndexed.HasValue)
                        {
                            AddColumn(xls, domain.GoogleIndexed.Value);
                        }
                        else if (string.IsNullOrEmpty(domain.GoogleIndexedError))
                        {
                            AddColumn(xls, "Connection Failed");
                        }
                        else
                        {
                            AddColumn(xls, domain.GoogleIndexedError);
                        }
                        AddColumn(xls, domain.GoogleIndexedResultsError);
                    }
                }
                // This group mirrors the domain index check above but reads the URL's own fields.
                // The column order and the two-cell width are the same.
                if (settings.UrlCheckGoogleIndex)
                {
                    if (url.Skipped)
                    {
                        AddColumn(xls, "Not Checked - Over Max URLs Per Domain");
                        AddColumn(xls, "");
                    }
                    else if (!url.GoogleIndexedStarted.HasValue)
                    {
                        AddColumn(xls, "Not Checked");
                        AddColumn(xls, "");
                    }
                    else
                    {
                        if (url.GoogleIndexed.HasValue)
                        {
                            AddColumn(xls, url.GoogleIndexed.Value);
                        }
                        else if (string.IsNullOrEmpty(url.GoogleIndexedError))
                        {
                            AddColumn(xls, "Connection Failed");
                        }
                        else
                        {
                            AddColumn(xls, url.GoogleIndexedError);
                        }
                        AddColumn(xls, url.GoogleIndexedResultsError);
                    }
                }
                // The duplicate-content group writes 14 cells in every state, plus a leading
                // word-count cell whenever readability is off. The 14 cells are two status or
                // result cells and twelve more, which are either the results URL, the snippets and
                // ten duplicate URLs, or blanks.
                if (settings.CheckDuplicateContent)
                {
                    if (url.Skipped)
                    {
                        // The word count is written here only when readability is off, because the
                        // readability group writes its own WordCount column. Doing both would
                        // produce two word-count columns.
                        if (!settings.CheckReadability)
                        {
                            AddColumn(xls, url.WordCount);
                        }
                        AddColumn(xls, "Not Checked - Over Max URLs Per Domain");
                        AddColumn(xls, "Not Checked - Over Max URLs Per Domain");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                    }
                    else if (!url.GoogleDuplicateContentCheckStarted.HasValue)
                    {
                        // The check never started for this URL, so both lead cells say "Not
                        // Checked" and the other twelve are blank.
                        if (!settings.CheckReadability)
                        {
                            AddColumn(xls, url.WordCount);
                        }
                        AddColumn(xls, "Not Checked");
                        AddColumn(xls, "Not Checked");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                    }
                    else if (url.GoogleResults.HasValue)
                    {
                        if (!settings.CheckReadability)
                        {
                            AddColumn(xls, url.WordCount);
                        }
                        // A GoogleResults value of 0 or more is a real result count. A value of -1
                        // or lower falls to the "Thin Content" branch. Either way, the word count
                        // has already been written above.
                        if (url.GoogleResults.Value > -1L)
                        {
                            AddColumn(xls, url.GoogleResults);
                            AddColumn(xls, url.GoogleDuplicateContentSnippet1);
                            AddColumn(xls, url.GoogleDuplicateContentSnippet2);
                            AddColumn(xls, url.GoogleResultsUrl);
                            // The duplicate URLs always take exactly ten cells. When the list is
                            // null, ten blanks are written instead.
                            if (url.GoogleDuplicateContentUrls != null)
                            {
                                // Each slot i writes entry i when the list has more than i items,
                                // and a blank otherwise. A list of 3 gives 3 URLs and 7 blanks. A
                                // list of 15 gives only the first 10 URLs.
                                for (int i = 0; i < 10; i++)
                                {
                                    if (url.GoogleDuplicateContentUrls.Count >= (i + 1))
                                    {
                                        string duplicateUrl = url.GoogleDuplicateContentUrls[i];
                                        AddColumn(xls, duplicateUrl);
                                    }
                                    else
                                    {
                                        AddColumn(xls, "");
                                    }
                                }
                            }
                            else
                            {
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                                AddColumn(xls, "");
                            }
                        }
                        else
                        {
                            // Two "Thin Content" cells and twelve blanks keep the same 14-cell
                            // width as the result branch.
                            AddColumn(xls, "Thin Content");
                            AddColumn(xls, "Thin Content");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                        }
                    }
                    else
                    {
                        if (!settings.CheckReadability)
                        {
                            AddColumn(xls, url.WordCount);
                        }
                        // The check started but GoogleResults is null. The error text and
                        // "Connection Failed" fill the two lead cells, followed by twelve blanks.
                        AddColumn(xls, url.GoogleDuplicationResultsError);
                        AddColumn(xls, "Connection Failed");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                    }
                }
                if (settings.BingOutLinkStats)
                {
                    // Bing counts fall back to 0 and the per-page ratio to 0.0 when they are
                    // missing. The three cells are written even when the data is absent.
                    AddColumn(xls, domain.BingIndexedPages ?? 0);
                    AddColumn(xls, domain.BingOutboundLinks ?? 0);
                    AddColumn(xls, domain.BingOutboundLinksPerPage ?? 0.0M);
                }
                // The disavow pair only exists when the disavow client holds any URIs. It is a
                // true/false flag, then the level at which the URL was disavowed, or an empty cell
                // when it was not.
                if (disavowClient.ContainsUris)
                {
                    AddColumn(xls, url.Disavowed ?? false);
                    if (url.Disavowed ?? false)
                    {
                        // Levels are checked from the widest down: root domain first, then
                        // subdomain, and otherwise "URL". A URL covered by both a root-domain and
                        // a subdomain entry is reported as "Root Domain".
                        if (domain.DisavowedRootDomain ?? false)
                        {
                            AddColumn(xls, "Root Domain");
                        }
                        else if (domain.DisavowedSubDomain ?? false)
                        {
                            AddColumn(xls, "Subdomain");
                        }
                        else
                        {
                            AddColumn(xls, "URL");
                        }
                    }
                    else
                    {
                        AddColumn(xls, string.Empty);
                    }
                }
                // The link-status group is 17 cells wide in both branches. With a link, it has 12
                // link and robots cells followed by 5 link-count cells. Without a link, it has 3
                // status cells, 9 blanks and the same 5 count cells.
                if (settings.CheckLinkStatus)
                {
                    if (link != null)
                    {
                        if (buildStats)
                        {
                            // ScoreLink runs only when buildStats is true, and it sets link.Score,
                            // which the switch and the score column read. On a call with
                            // buildStats false, the score column shows whatever score the link
                            // already holds.
                            LinkAnaylzer.LinkRanker.ScoreLink(url, link, settings.BacklinkCheckerDomain);
                            // Each link row adds one to the counter for its score. A score value
                            // with no case here adds to no counter but is still written to the
                            // row.
                            switch (link.Score)
                            {
                                case LinkAnaylzer.LinkScore.Blacklist:
                                    IncrementStatistic(statistics, "Score Blacklist");
                                    break;

                                case LinkAnaylzer.LinkScore.Review:
                                    IncrementStatistic(statistics, "Score Review");
                                    break;

                                case LinkAnaylzer.LinkScore.Ignore:
                                    IncrementStatistic(statistics, "Score Ignore");
                                    break;

                                case LinkAnaylzer.LinkScore.Optimized:
                                    IncrementStatistic(statistics, "Score Optimized");
                                    break;

                                case LinkAnaylzer.LinkScore.Low:
                                    IncrementStatistic(statistics, "Score Low");
                                    break;

                                case LinkAnaylzer.LinkScore.Suspect:
                                    IncrementStatistic(statistics, "Score Suspect");
                                    break;

                                case LinkAnaylzer.LinkScore.Unnatural:
                                    IncrementStatistic(statistics, "Score Unnatural");
                                    break;

                                case LinkAnaylzer.LinkScore.Whitelist:
                                    IncrementStatistic(statistics, "Score Whitelist");
                                    break;
                            }
                        }
                        AddColumn(xls, "Found");
                        AddColumn(xls, Title(link.Score.ToString()));
                        if (string.IsNullOrEmpty(link.ScoreReason))
                        {
                            // An empty or null score reason is replaced by
                            // LinkRanker.ReviewMessage. Any other reason has its first letter
                            // uppercased.
                            AddColumn(xls, LinkAnaylzer.LinkRanker.ReviewMessage);
                        }
                        else
                        {
                            AddColumn(xls, UppercaseFirst(link.ScoreReason));
                        }
                        AddColumn(xls, link.Href);
                        AddColumn(xls, link.AnchorText);
                        // The distribution lookup is wrapped in its own try, so a failure here
                        // writes "0" and lets the rest of the row continue instead of reaching the
                        // outer catch.
                        try
                        {
                            if (!string.IsNullOrEmpty(link.AnchorText))
                            {
                                // The anchor text is lowercased before the lookup, so "Click Here"
                                // and "click here" share one entry. A missing key throws
                                // KeyNotFoundException, caught below as "0". Math.Round on a
                                // decimal rounds halves to even, so 12.345 is written as 12.34.
                                decimal distribution = anchorTextDistribution[link.AnchorText.ToLower()];
                                AddColumn(xls, Math.Round(distribution, 2));
                            }
                            else
                            {
                                AddColumn(xls, "0");
                            }
                        }
                        catch
                        {
                            AddColumn(xls, "0");
                        }
                        // The three link enums are written as their names passed through Title.
                        // The next three flags (the link's nofollow and the page's robots nofollow
                        // and noindex) go through YesNo.
                        AddColumn(xls, Title(link.AnchorTextType.ToString()));
                        AddColumn(xls, Title(link.LinkType.ToString()));
                        AddColumn(xls, Title(link.LinkLocation.ToString()));
                        AddColumn(xls, YesNo(link.NoFollow));
                        AddColumn(xls, YesNo(url.RobotsNofollow));
                        AddColumn(xls, YesNo(url.RobotsNoindex));
                        AddColumn(xls, url.ExternalLinkCount ?? 0);
                        AddColumn(xls, url.InternalLinkCount ?? 0);
                        // Each null count is treated as 0 before the sum, so 5 internal links and
                        // a null external count give a total of 5.
                        AddColumn(xls, (url.InternalLinkCount ?? 0) + (url.ExternalLinkCount ?? 0));
                        AddColumn(xls, domain.TotalLinks);
                        AddColumn(xls, Math.Round(domain.TotalLinksPercentage ?? 0.0M, 2));
                    }
                    else
                    {
                        // A content type without "html" anywhere, compared case-insensitively,
                        // marks the URL as not HTML. For example, "application/pdf" gives -1 and
                        // takes this branch, while "text/html; charset=utf-8" does not. A null
                        // content type makes the comparison false and falls through to the status
                        // checks.
                        if (url.ContentType?.IndexOf("html", StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            if (buildStats)
                            {
                                IncrementStatistic(statistics, "Score Not Processed");
                            }
                            AddColumn(xls, "Not Checked");
                            AddColumn(xls, "Not Processed");
                            AddColumn(xls, "URL was not HTML");
                        }
                        else if (!url.HttpStatus.HasValue || (url.HttpStatus.Value != HttpStatusCode.OK))
                        {
                            // The status is missing or is not 200. A skipped URL is reported as
                            // not processed, and any other URL as a failed download. Each variant
                            // increments its own statistic when buildStats is true.
                            if (url.Skipped)
                            {
                                if (buildStats)
                                {
                                    IncrementStatistic(statistics, "Score Not Processed - Over Max URLs Per Domain");
                                }
                                AddColumn(xls, "Not Checked");
                                AddColumn(xls, "Not Processed");
                                AddColumn(xls, "URL was skipped (over maximum URL limit)");
                            }
                            else
                            {
                                if (buildStats)
                                {
                                    IncrementStatistic(statistics, "Score None");
                                }
                                AddColumn(xls, "Not Checked");
                                AddColumn(xls, "None");
                                AddColumn(xls, "Download failed and couldn't be checked");
                            }
                        }
                        else
                        {
                            // The page downloaded with status 200 but no link row was passed. A
                            // skipped URL is still reported as over the limit, and any other URL
                            // as "No link was found".
                            if (url.Skipped)
                            {
                                if (buildStats)
                                {
                                    IncrementStatistic(statistics, "Score Not Processed - Over Max URLs Per Domain");
                                }
                                AddColumn(xls, "Not Checked");
                                AddColumn(xls, "Not Processed");
                                AddColumn(xls, "URL was skipped (over maximum URL limit)");
                            }
                            else
                            {
                                if (buildStats)
                                {
                                    IncrementStatistic(statistics, "Score None");
                                }
                                AddColumn(xls, "Not Found");
                                AddColumn(xls, "None");
                                AddColumn(xls, "No link was found");
                            }
                        }
                        // These nine blanks stand in for the link's href, anchor text,
                        // distribution, anchor type, link type, location, nofollow and the two
                        // robots flags. They keep the count columns that follow under the same
                        // headers as in the found-link branch.
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, string.Empty);
                        AddColumn(xls, url.ExternalLinkCount ?? 0);
                        AddColumn(xls, url.InternalLinkCount ?? 0);
                        AddColumn(xls, (url.InternalLinkCount + url.ExternalLinkCount) ?? 0);
                        AddColumn(xls, domain.TotalLinks);
                        AddColumn(xls, Math.Round(domain.TotalLinksPercentage ?? 0.0M, 2));
                    }
                }
                // Broken-link checking takes precedence. It writes the broken count followed by
                // the external count. The external-count flag on its own adds only the external
                // count, so when both flags are set, the external count appears once.
                if (settings.UrlCheckBrokenLinks)
                {
                    AddColumn(xls, url.BrokenLinks ?? 0);
                    AddColumn(xls, url.ExternalLinkCount ?? 0);
                }
                else if (settings.UrlCheckExternalLinkCount)
                {
                    AddColumn(xls, url.ExternalLinkCount ?? 0);
                }
                // The readability group writes hash, sizes, ratio, title and description with
                // their lengths, text counts, the top ten words, sentiment, readability scores
                // with a text band, image and video counts, and author details.
                if (settings.CheckReadability)
                {
                    AddColumn(xls, url.Hash);
                    AddColumn(xls, url.HtmlBytes);
                    AddColumn(xls, url.TextBytes);
                    AddColumn(xls, url.HtmlTextRatio);
                    AddColumn(xls, url.Title);
                    if (!string.IsNullOrEmpty(url.Title))
                    {
                        // Length is the character count of the title. A null or empty title is
                        // written as 0 so the length column is never blank.
                        AddColumn(xls, url.Title.Length);
                    }
                    else
                    {
                        AddColumn(xls, 0);
                    }
                    AddColumn(xls, url.Description);
                    if (!string.IsNullOrEmpty(url.Description))
                    {
                        AddColumn(xls, url.Description.Length);
                    }
                    else
                    {
                        AddColumn(xls, 0);
                    }
                    AddColumn(xls, url.WordCount ?? 0);
                    AddColumn(xls, url.SentenceCount ?? 0);
                    AddColumn(xls, url.HeaderCount ?? 0);
                    AddColumn(xls, url.ParagraphCount ?? 0);
                    AddColumn(xls, url.ReadingTime);
                    AddColumn(xls, url.Word1);
                    AddColumn(xls, url.Word2);
                    AddColumn(xls, url.Word3);
                    AddColumn(xls, url.Word4);
                    AddColumn(xls, url.Word5);
                    AddColumn(xls, url.Word6);
                    AddColumn(xls, url.Word7);
                    AddColumn(xls, url.Word8);
                    AddColumn(xls, url.Word9);
                    AddColumn(xls, url.Word10);
                    AddColumn(xls, url.Sentiment);
                    AddColumn(xls, url.SentimentScore ?? 0);
                    // The readability scores are rounded to one decimal place, so a score of 65.27
                    // is written as 65.3.
                    AddColumn(xls, Math.Round(url.DaleChall, 1));
                    AddColumn(xls, Math.Round(url.FleschKincaidGradeLevel, 1));
                    AddColumn(xls, Math.Round(url.FleschKincaidReadingEaseScore, 1));
                    // The band starts as "Unknown". It stays "Unknown" only when the score is
                    // negative or 101 or above, because no range below matches those values.
                    string readingEase = "Unknown";
                    // A score of exactly 0.0 is read as "Not Checked". The range chain that
                    // follows is a separate if, but 0 matches none of its ranges, so the label
                    // survives.
                    if (url.FleschKincaidReadingEaseScore.Equals(0.0))
                    {
                        readingEase = "Not Checked";
                    }
                    // The ranges overlap at their edges, and the first matching branch wins. A
                    // score of 29.5 is "Very Confusing", 30 is "Difficult", 45 is "Difficult", 65
                    // is "Standard" and 100.5 is "Very Easy".
                    if ((url.FleschKincaidReadingEaseScore > 0.0) && (url.FleschKincaidReadingEaseScore < 30.0))
                    {
                        readingEase = "Very Confusing";
                    }
                    else if ((url.FleschKincaidReadingEaseScore > 29.0) && (url.FleschKincaidReadingEaseScore < 50.0))
                    {
                        readingEase = "Difficult";
                    }
                    else if ((url.FleschKincaidReadingEaseScore > 49.0) && (url.FleschKincaidReadingEaseScore < 60.0))
                    {
                        readingEase = "Fairly Difficult";
                    }
                    else if ((url.FleschKincaidReadingEaseScore > 59.0) && (url.FleschKincaidReadingEaseScore < 70.0))
                    {
                        readingEase = "Standard";
                    }
                    else if ((url.FleschKincaidReadingEaseScore > 69.0) && (url.FleschKincaidReadingEaseScore < 80.0))
                    {
                        readingEase = "Fairly Easy";
                    }
                    else if ((url.FleschKincaidReadingEaseScore > 79.0) && (url.FleschKincaidReadingEaseScore < 90.0))
                    {
                        readingEase = "Easy";
                    }
                    else if ((url.FleschKincaidReadingEaseScore > 89.0) && (url.FleschKincaidReadingEaseScore < 101.0))
                    {
                        readingEase = "Very Easy";
                    }
                    AddColumn(xls, readingEase);
                    AddColumn(xls, Math.Round(url.GunningFogScore, 1));
                    AddColumn(xls, Math.Round(url.SmogIndex, 1));
                    AddColumn(xls, url.Images ?? 0);
                    AddColumn(xls, url.ImagesWithAlt ?? 0);
                    AddColumn(xls, url.ImagesWithoutAlt ?? 0);
                    AddColumn(xls, url.Videos ?? 0);
                    // The three link-count columns are added here only when link-status checking
                    // is off, because that group already writes the same three counts for every
                    // row.
                    if (!settings.CheckLinkStatus)
                    {
                        AddColumn(xls, url.ExternalLinkCount ?? 0);
                        AddColumn(xls, url.InternalLinkCount ?? 0);
                        AddColumn(xls, (url.InternalLinkCount + url.ExternalLinkCount) ?? 0);
                    }
                    AddColumn(xls, url.Author);
                    AddColumn(xls, url.AuthorUrl);
                }
                // Each uClassify subgroup is switched on by its own flag, so the number of columns
                // varies from 0 to 15 with the settings. The scores are rounded to one decimal,
                // and a null score is written as 0.
                if (settings.CheckUClassify)
                {
                    if (settings.UClassifyTopics)
                    {
                        AddColumn(xls, url.UClassifyTopic1);
                        AddColumn(xls, url.UClassifyTopic2);
                        AddColumn(xls, url.UClassifyTopic3);
                        AddColumn(xls, url.UClassifyTopic4);
                        AddColumn(xls, url.UClassifyTopic5);
                    }
                    if (settings.UClassifySentiment)
                    {
                        AddColumn(xls, Math.Round(url.UClassifyPositiveSentiment ?? 0.0M, 1));
                        AddColumn(xls, Math.Round(url.UClassifyNegativeSentiment ?? 0.0M, 1));
                    }
                    if (settings.UClassifyLanguage)
                    {
                        AddColumn(xls, url.UClassifyLanguage);
                    }
                    if (settings.UClassifyAge)
                    {
                        AddColumn(xls, url.UClassifyAge1);
                        AddColumn(xls, url.UClassifyAge2);
                        AddColumn(xls, url.UClassifyAge3);
                    }
                    if (settings.UClassifyMood)
                    {
                        AddColumn(xls, Math.Round(url.UClassifyMoodHappy ?? 0.0M, 1));
                        AddColumn(xls, Math.Round(url.UClassifyMoodUpset ?? 0.0M, 1));
                    }
                    if (settings.UClassifyTonality)
                    {
                        AddColumn(xls, Math.Round(url.UClassifyTonalityPersonal ?? 0.0M, 1));
                        AddColumn(xls, Math.Round(url.UClassifyTonalityCorporate ?? 0.0M, 1));
                    }
                }
                // The ten custom scrape values are written in order one to ten, null or not, so
                // each one keeps its column.
                if (settings.ScrapeData)
                {
                    AddColumn(xls, url.CustomScrapeValue1);
                    AddColumn(xls, url.CustomScrapeValue2);
                    AddColumn(xls, url.CustomScrapeValue3);
                    AddColumn(xls, url.CustomScrapeValue4);
                    AddColumn(xls, url.CustomScrapeValue5);
                    AddColumn(xls, url.CustomScrapeValue6);
                    AddColumn(xls, url.CustomScrapeValue7);
                    AddColumn(xls, url.CustomScrapeValue8);
                    AddColumn(xls, url.CustomScrapeValue9);
                    AddColumn(xls, url.CustomScrapeValue10);
                }
                // The analytics group writes status and segment, then traffic figures with null as
                // 0, and rates rounded to two decimals. Average time on page is written as a time
                // text, not a number.
                if (settings.CheckAnalytics)
                {
                    AddColumn(xls, url.GoogleAnalyticsStatus);
                    AddColumn(xls, analyticsSegment);
                    AddColumn(xls, url.Users ?? 0M);
                    AddColumn(xls, url.NewUsers ?? 0M);
                    AddColumn(xls, url.Sessions ?? 0M);
                    AddColumn(xls, Math.Round(url.NewSessionPercentage ?? 0.0M, 2));
                    AddColumn(xls, Math.Round(url.BounceRate ?? 0.0M, 2));
                    AddColumn(xls, url.Entrances ?? 0M);
                    AddColumn(xls, Math.Round(url.EntranceRate ?? 0.0M, 2));
                    AddColumn(xls, url.PageViews ?? 0M);
                    AddColumn(xls, Math.Round(url.PageViewsPerSession ?? 0.0M, 2));
                    AddColumn(xls, url.UniquePageViews ?? 0M);
                    // The decimal seconds are cut to a whole number before formatting, so 3725.9
                    // becomes "01:02:05". Only the hours, minutes and seconds parts are shown, so
                    // 90000 seconds (one day and one hour) appears as "01:00:00".
                    TimeSpan avgTimeOnPage = TimeSpan.FromSeconds((int)(url.AvgTimeOnPage ?? 0.0M));
                    AddColumn(xls, string.Format("{0:D2}:{1:D2}:{2:D2}", avgTimeOnPage.Hours, avgTimeOnPage.Minutes, avgTimeOnPage.Seconds));
                    AddColumn(xls, url.Exits ?? 0M);
                    AddColumn(xls, Math.Round(url.ExitRate ?? 0.0M, 2));
                    AddColumn(xls, url.PageValue ?? 0M);
                }
                if (settings.CheckSearchAnalytics)
                {
                    string searchSegment;
                    // Builds the segment label from the country and device settings. Both
                    // comparisons are case-sensitive, against "all" and "All". Country "all" with
                    // device "All" gives "All Countries and All Devices". Any other country X with
                    // device Y gives "X and Y".
                    if (settings.SearchAnalyticsCountry != "all")
                    {
                        searchSegment = settings.SearchAnalyticsCountry;
                        if (settings.SearchAnalyticsDevice != "All")
                        {
                            searchSegment = searchSegment + " and " + settings.SearchAnalyticsDevice;
                        }
                        else
                        {
                            searchSegment = searchSegment + " and All Devices";
                        }
                    }
                    else
                    {
                        searchSegment = "All Countries";
                        if (settings.SearchAnalyticsDevice != "All")
                        {
                            searchSegment = searchSegment + " and " + settings.SearchAnalyticsDevice;
                        }
                        else
                        {
                            searchSegment = searchSegment + " and All Devices";
                        }
                    }
                    AddColumn(xls, searchSegment);
                    AddColumn(xls, url.SearchAnalyticsKeywordCount);
                    // Clicks, impressions and CTR go through Round with two digits, and average
                    // position with one. Each of the ten keywords then repeats the same six-cell
                    // pattern: keyword, clicks, impressions, CTR, position and the Ams value.
                    AddColumn(xls, Round(url.SearchAnalyticsClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsAverageCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsAveragePosition, 1));
                    AddColumn(xls, url.SearchAnalyticsKeywordOne);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordOneClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordOneImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordOneCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordOnePosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordOneAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordTwo);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTwoClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTwoImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTwoCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTwoPosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTwoAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordThree);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordThreeClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordThreeImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordThreeCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordThreePosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordThreeAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordFour);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFourClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFourImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFourCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFourPosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFourAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordFive);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFiveClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFiveImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFiveCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFivePosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordFiveAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordSix);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSixClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSixImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSixCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSixPosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSixAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordSeven);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSevenClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSevenImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSevenCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSevenPosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordSevenAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordEight);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordEightClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordEightImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordEightCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordEightPosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordEightAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordNine);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordNineClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordNineImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordNineCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordNinePosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordNineAms, 2));
                    AddColumn(xls, url.SearchAnalyticsKeywordTen);
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTenClicks, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTenImpressions, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTenCtr, 2));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTenPosition, 1));
                    AddColumn(xls, Round(url.SearchAnalyticsKeywordTenAms, 2));
                }
                if (settings.CheckAlexa)
                {
                    // The three Alexa values are written exactly as the domain holds them.
                    AddColumn(xls, domain.AlexaTraffic);
                    AddColumn(xls, domain.AlexaRank);
                    AddColumn(xls, domain.AlexaLinks);
                }
                if (settings.DomainCheckPageRank)
                {
                    AddColumn(xls, PageRank(domain.PageRank ?? -1));
                }
                if (settings.DomainCheckMajesticSeo)
                {
                    // The domain Majestic group always starts with five cells: status, citation
                    // flow, trust flow, external backlinks and referring domains. The two
                    // conditions below decide whether more columns follow.
                    AddColumn(xls, domain.MajesticSeoStatus);
                    AddColumn(xls, domain.CitationFlow);
                    AddColumn(xls, domain.TrustFlow);
                    AddColumn(xls, domain.ExtBackLinks);
                    AddColumn(xls, domain.RefDomains);
                    // The 14 extended columns appear only when the basic flag is off and an access
                    // token is present. With basic on, or with no token, they are left out.
                    if (!(settings.MajesticSeoBasic || string.IsNullOrEmpty(settings.MajesticSeoAccessToken)))
                    {
                        AddColumn(xls, domain.TrustMetric);
                        AddColumn(xls, domain.IndexedURLs);
                        AddColumn(xls, domain.RefIPs);
                        AddColumn(xls, domain.RefSubNets);
                        AddColumn(xls, domain.RefDomainsEDU);
                        AddColumn(xls, domain.ExtBackLinksEDU);
                        AddColumn(xls, domain.RefDomainsGOV);
                        AddColumn(xls, domain.ExtBackLinksGOV);
                        AddColumn(xls, domain.RefDomainsEDUExact);
                        AddColumn(xls, domain.ExtBackLinksEDUExact);
                        AddColumn(xls, domain.RefDomainsGOVExact);
                        AddColumn(xls, domain.ExtBackLinksGOVExact);
                        AddColumn(xls, domain.OutDomainsExternal);
                        AddColumn(xls, domain.OutLinksExternal);
                    }
                    // The six topical trust flow cells appear when there is no access token at
                    // all, or when there is a token and the topical flag is set. Only a token with
                    // the topical flag off leaves them out.
                    if ((!string.IsNullOrEmpty(settings.MajesticSeoAccessToken) && settings.MajesticSeoTopicalTrustFlow) || string.IsNullOrEmpty(settings.MajesticSeoAccessToken))
                    {
                        AddColumn(xls, domain.TopicalTrustFlowTopic0);
                        AddColumn(xls, domain.TopicalTrustFlowValue0 ?? 0);
                        AddColumn(xls, domain.TopicalTrustFlowTopic1);
                        AddColumn(xls, domain.TopicalTrustFlowValue1 ?? 0);
                        AddColumn(xls, domain.TopicalTrustFlowTopic2);
                        AddColumn(xls, domain.TopicalTrustFlowValue2 ?? 0);
                    }
                }
                if (settings.DomainCheckMozscape)
                {
                    // On the free rate the Moz group writes four metrics. On any other rate it
                    // writes six, plus twenty more when MozscapeBasic is off. MozError is always
                    // the last cell of the group.
                    if (settings.MozRate == ThirdPartyMetrics.MozApi.MozRate.Free)
                    {
                        AddColumn(xls, domain.DomainAuthority ?? 0.0M);
                        AddColumn(xls, domain.PageAuthority ?? 0.0M);
                        AddColumn(xls, domain.ExternalEquityLinks);
                        AddColumn(xls, domain.MozRank ?? 0.0M);
                    }
                    else
                    {
                        AddColumn(xls, domain.DomainAuthority ?? 0.0M);
                        AddColumn(xls, domain.PageAuthority ?? 0.0M);
                        AddColumn(xls, domain.ExternalEquityLinks);
                        AddColumn(xls, domain.Links);
                        AddColumn(xls, domain.MozRank ?? 0.0M);
                        AddColumn(xls, domain.SubdomainMozRank ?? 0.0M);
                        if (!settings.MozscapeBasic)
                        {
                            AddColumn(xls, domain.MozTrust ?? 0.0M);
                            AddColumn(xls, domain.SpamScore ?? 0);
                            AddColumn(xls, domain.SubdomainExternalLinks);
                            AddColumn(xls, domain.RootDomainExternalLinks);
                            AddColumn(xls, domain.JuicePassingLinks);
                            AddColumn(xls, domain.SubdomainsLinking);
                            AddColumn(xls, domain.RootDomainsLinking);
                            AddColumn(xls, domain.SubdomainSubdomainsLinking);
                            AddColumn(xls, domain.RootDomainRootDomainsLinking);
                            AddColumn(xls, domain.RootDomainMozRank ?? 0.0M);
                            AddColumn(xls, domain.SubdomainMozTrust ?? 0.0M);
                            AddColumn(xls, domain.RootDomainMozTrust ?? 0.0M);
                            AddColumn(xls, domain.ExternalMozRank ?? 0.0M);
                            AddColumn(xls, domain.SubdomainExternalDomainLinkingJuice ?? 0.0M);
                            AddColumn(xls, domain.RootDomainExternalDomainJuice ?? 0.0M);
                            AddColumn(xls, domain.SubdomainDomainJuice ?? 0.0M);
                            AddColumn(xls, domain.RootDomainDomainJuice ?? 0.0M);
                            AddColumn(xls, domain.LinksToSubdomain);
                            AddColumn(xls, domain.LinksToRootDomain);
                            AddColumn(xls, domain.RootDomainsLinkingToSubdomain);
                        }
                    }
                    AddColumn(xls, domain.MozError);
                }
                if (settings.CheckAhrefsDomain)
                {
                    // The three core Ahrefs counts are always written, with 18 more when
                    // AhrefsBasic is off. AhrefsError closes the group. Null counts are written as
                    // 0.
                    AddColumn(xls, domain.AhrefsRank ?? 0);
                    AddColumn(xls, domain.AhrefsBacklinks ?? 0);
                    AddColumn(xls, domain.AhrefsRefDomains ?? 0);
                    if (!settings.AhrefsBasic)
                    {
                        AddColumn(xls, domain.AhrefsRefPages ?? 0);
                        AddColumn(xls, domain.AhrefsPages ?? 0);
                        AddColumn(xls, domain.AhrefsText ?? 0);
                        AddColumn(xls, domain.AhrefsImage ?? 0);
                        AddColumn(xls, domain.AhrefsSitewide ?? 0);
                        AddColumn(xls, domain.AhrefsNotSitewide ?? 0);
                        AddColumn(xls, domain.AhrefsNofollow ?? 0);
                        AddColumn(xls, domain.AhrefsDofollow ?? 0);
                        AddColumn(xls, domain.AhrefsRedirect ?? 0);
                        AddColumn(xls, domain.AhrefsCanonical ?? 0);
                        AddColumn(xls, domain.AhrefsGov ?? 0);
                        AddColumn(xls, domain.AhrefsEdu ?? 0);
                        AddColumn(xls, domain.AhrefsHtmlPages ?? 0);
                        AddColumn(xls, domain.AhrefsLinksInternal ?? 0);
                        AddColumn(xls, domain.AhrefsLinksExternal ?? 0);
                        AddColumn(xls, domain.AhrefsRefClassC ?? 0);
                        AddColumn(xls, domain.AhrefsRefIps ?? 0);
                        AddColumn(xls, domain.AhrefsLinkRootDomains ?? 0);
                    }
                    AddColumn(xls, domain.AhrefsError);
                }
                if (settings.DomainCheckSocialMetrics)
                {
                    if (settings.PinterestShares)
                    {
                        AddColumn(xls, domain.PinterestPins ?? 0);
                    }
                    AddColumn(xls, (domain.PinterestPins ?? 0));
                }
                if (settings.UrlCheckPageRank)
                {
                    AddColumn(xls, PageRank(url.PageRank ?? -2));
                }
                if (settings.UrlCheckMajesticSeo)
                {
                    // The URL-level Majestic group follows the same token, basic and topical rules
                    // as the domain group. Here, every null count falls back to 0.
                    AddColumn(xls, url.MajesticSeoStatus);
                    AddColumn(xls, url.CitationFlow ?? 0L);
                    AddColumn(xls, url.TrustFlow ?? 0L);
                    AddColumn(xls, url.ExtBackLinks ?? 0L);
                    AddColumn(xls, url.RefDomains ?? 0L);
                    if (!(settings.MajesticSeoBasic || string.IsNullOrEmpty(settings.MajesticSeoAccessToken)))
                    {
                        AddColumn(xls, url.TrustMetric ?? 0L);
                        AddColumn(xls, url.IndexedURLs ?? 0L);
                        AddColumn(xls, url.RefIPs ?? 0L);
                        AddColumn(xls, url.RefSubNets ?? 0L);
                        AddColumn(xls, url.RefDomainsEDU ?? 0L);
                        AddColumn(xls, url.ExtBackLinksEDU ?? 0L);
                        AddColumn(xls, url.RefDomainsGOV ?? 0L);
                        AddColumn(xls, url.ExtBackLinksGOV ?? 0L);
                        AddColumn(xls, url.RefDomainsEDUExact ?? 0L);
                        AddColumn(xls, url.ExtBackLinksEDUExact ?? 0L);
                        AddColumn(xls, url.RefDomainsGOVExact ?? 0L);
                        AddColumn(xls, url.ExtBackLinksGOVExact ?? 0L);
                        AddColumn(xls, url.OutDomainsExternal ?? 0L);
                        AddColumn(xls, url.OutLinksExternal ?? 0L);
                    }
                    if ((!string.IsNullOrEmpty(settings.MajesticSeoAccessToken) && settings.MajesticSeoTopicalTrustFlow) || string.IsNullOrEmpty(settings.MajesticSeoAccessToken))
                    {
                        AddColumn(xls, url.TopicalTrustFlowTopic0);
                        AddColumn(xls, url.TopicalTrustFlowValue0 ?? 0);
                        AddColumn(xls, url.TopicalTrustFlowTopic1);
                        AddColumn(xls, url.TopicalTrustFlowValue1 ?? 0);
                        AddColumn(xls, url.TopicalTrustFlowTopic2);
                        AddColumn(xls, url.TopicalTrustFlowValue2 ?? 0);
                    }
                }
                if (settings.UrlCheckMozscape)
                {
                    // The URL-level Moz group mirrors the domain group: the same rate and basic
                    // rules, the same order, and MozError last. Null link counts fall back to 0
                    // and null scores to 0.0.
                    if (settings.MozRate == ThirdPartyMetrics.MozApi.MozRate.Free)
                    {
                        AddColumn(xls, url.DomainAuthority ?? 0.0M);
                        AddColumn(xls, url.PageAuthority ?? 0.0M);
                        AddColumn(xls, url.ExternalEquityLinks ?? 0L);
                        AddColumn(xls, url.MozRank ?? 0.0M);
                    }
                    else
                    {
                        AddColumn(xls, url.DomainAuthority ?? 0.0M);
                        AddColumn(xls, url.PageAuthority ?? 0.0M);
                        AddColumn(xls, url.ExternalEquityLinks ?? 0L);
                        AddColumn(xls, url.Links ?? 0L);
                        AddColumn(xls, url.MozRank ?? 0.0M);
                        AddColumn(xls, url.SubdomainMozRank ?? 0.0M);
                        if (!settings.MozscapeBasic)
                        {
                            AddColumn(xls, url.MozTrust ?? 0.0M);
                            AddColumn(xls, url.SpamScore ?? 0);
                            AddColumn(xls, url.SubdomainExternalLinks ?? 0L);
                            AddColumn(xls, url.RootDomainExternalLinks ?? 0L);
                            AddColumn(xls, url.JuicePassingLinks ?? 0L);
                            AddColumn(xls, url.SubdomainsLinking ?? 0L);
                            AddColumn(xls, url.RootDomainsLinking ?? 0L);
                            AddColumn(xls, url.SubdomainSubdomainsLinking ?? 0L);
                            AddColumn(xls, url.RootDomainRootDomainsLinking ?? 0L);
                            AddColumn(xls, url.RootDomainMozRank ?? 0.0M);
                            AddColumn(xls, url.SubdomainMozTrust ?? 0.0M);
                            AddColumn(xls, url.RootDomainMozTrust ?? 0.0M);
                            AddColumn(xls, url.ExternalMozRank ?? 0.0M);
                            AddColumn(xls, url.SubdomainExternalDomainLinkingJuice ?? 0.0M);
                            AddColumn(xls, url.RootDomainExternalDomainJuice ?? 0.0M);
                            AddColumn(xls, url.SubdomainDomainJuice ?? 0.0M);
                            AddColumn(xls, url.RootDomainDomainJuice ?? 0.0M);
                            AddColumn(xls, url.LinksToSubdomain ?? 0L);
                            AddColumn(xls, url.LinksToRootDomain ?? 0L);
                            AddColumn(xls, url.RootDomainsLinkingToSubdomain ?? 0L);
                        }
                    }
                    AddColumn(xls, url.MozError);
                }
                if (settings.CheckAhrefsUrl)
                {
                    // The URL-level Ahrefs group mirrors the domain group in columns and in the
                    // basic rule, but reads the URL's own values.
                    AddColumn(xls, url.AhrefsRank ?? 0);
                    AddColumn(xls, url.AhrefsBacklinks ?? 0);
                    AddColumn(xls, url.AhrefsRefDomains ?? 0);
                    if (!settings.AhrefsBasic)
                    {
                        AddColumn(xls, url.AhrefsRefPages ?? 0);
                        AddColumn(xls, url.AhrefsPages ?? 0);
                        AddColumn(xls, url.AhrefsText ?? 0);
                        AddColumn(xls, url.AhrefsImage ?? 0);
                        AddColumn(xls, url.AhrefsSitewide ?? 0);
                        AddColumn(xls, url.AhrefsNotSitewide ?? 0);
                        AddColumn(xls, url.AhrefsNofollow ?? 0);
                        AddColumn(xls, url.AhrefsDofollow ?? 0);
                        AddColumn(xls, url.AhrefsRedirect ?? 0);
                        AddColumn(xls, url.AhrefsCanonical ?? 0);
                        AddColumn(xls, url.AhrefsGov ?? 0);
                        AddColumn(xls, url.AhrefsEdu ?? 0);
                        AddColumn(xls, url.AhrefsHtmlPages ?? 0);
                        AddColumn(xls, url.AhrefsLinksInternal ?? 0);
                        AddColumn(xls, url.AhrefsLinksExternal ?? 0);
                        AddColumn(xls, url.AhrefsRefClassC ?? 0);
                        AddColumn(xls, url.AhrefsRefIps ?? 0);
                        AddColumn(xls, url.AhrefsLinkRootDomains ?? 0);
                    }
                    AddColumn(xls, url.AhrefsError);
                }
                if (settings.UrlCheckSocialMetrics)
                {
                    if (settings.PinterestShares)
                    {
                        AddColumn(xls, url.UrlPinterestPins ?? 0);
                    }
                    AddColumn(xls, (url.UrlPinterestPins ?? 0));
                }
                if (settings.CheckMobileFriendly)
                {
                    // The mobile-friendly group is ten cells wide in all three states. After a
                    // failed check, a present HTTP status is shown as a number, for example "Not
                    // Checked - HTTP Status Code 404". A missing status is reported as an API
                    // error. The failed state also keeps the checked URL in its last cell.
                    if (url.MobileReadyPageSpeedFailed)
                    {
                        if (url.HttpStatus.HasValue)
                        {
                            AddColumn(xls, "Not Checked - HTTP Status Code " + (int)url.HttpStatus.Value);
                        }
                        else
                        {
                            AddColumn(xls, "Check Failed - API Error");
                        }
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, url.MobileReadyUrl);
                    }
                    else if (!url.MobileReadyScore.HasValue)
                    {
                        // No score means the check did not run. One label and nine blanks keep the
                        // group's width.
                        AddColumn(xls, "Not Checked");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                    }
                    else
                    {
                        // Each boolean check is written as "Passed" or "Failed". The score and the
                        // two resource counts are numbers, with null counts written as 0.
                        AddColumn(xls, url.MobileReadyPass ? "Passed" : "Failed");
                        AddColumn(xls, url.MobileReadyScore.Value);
                        AddColumn(xls, url.MobileReadyAvoidPlugins ? "Passed" : "Failed");
                        AddColumn(xls, url.MobileReadySizeContentToViewport ? "Passed" : "Failed");
                        AddColumn(xls, url.MobileReadySizeTapTargetsAppropriately ? "Passed" : "Failed");
                        AddColumn(xls, url.MobileReadyUseLegibleFontSizes ? "Passed" : "Failed");
                        AddColumn(xls, url.MobileReadyConfigureViewport ? "Passed" : "Failed");
                        AddColumn(xls, url.MobileReadyNumberRobotedResources ?? 0);
                        AddColumn(xls, url.MobileReadyNumberTransientFetchFailureResources ?? 0);
                        AddColumn(xls, url.MobileReadyUrl);
                    }
                }
                if (settings.UrlCheckMobilePageSpeed)
                {
                    // The mobile PageSpeed group starts with the fixed "Mobile" cell and ends with
                    // the tested URL. Between them, every branch writes 17 cells plus one cell per
                    // entry in PageSpeedTitles.Titles.
                    AddColumn(xls, "Mobile");
                    if (url.MobilePageSpeedFailed)
                    {
                        AddColumn(xls, "Check Failed");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        // One blank is written per title, so the failed branch grows along with
                        // the entries in the titles dictionary and stays as wide as the success
                        // branch, which writes one score per key.
                        foreach (string title in PageSpeed.PageSpeedTitles.Titles.Values)
                        {
                            AddColumn(xls, "");
                        }
                    }
                    else if (url.MobilePageStats != null)
                    {
                        // The success branch writes the speed score, two five-cell field-data
                        // blocks (page, then origin), six lab timings, and one insight score per
                        // title key.
                        AddColumn(xls, url.MobilePageStats.SpeedScore);
                        // When the page has no field data, one label and four blanks stand in for
                        // the five field-data cells.
                        if (string.IsNullOrEmpty(url.MobilePageStats.FieldDataOverallCategory))
                        {
                            AddColumn(xls, "No CrUX Data Available");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                        }
                        else
                        {
                            AddHeader(xls, url.MobilePageStats.FieldDataOverallCategory);
                            AddHeader(xls, url.MobilePageStats.FieldDataFirstContentfulPaint);
                            AddHeader(xls, url.MobilePageStats.FieldDataFirstContentfulPaintPercentile.ToString());
                            AddHeader(xls, url.MobilePageStats.FieldDataFirstInputDelay);
                            AddHeader(xls, url.MobilePageStats.FieldDataFirstInputDelayPercentile.ToString());
                        }
                        // The origin block has the same five-cell layout and the same empty-data
                        // fallback as the page-level block above.
                        if (string.IsNullOrEmpty(url.MobilePageStats.OriginOverallCategory))
                        {
                            AddColumn(xls, "No CrUX Data Available");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                        }
                        else
                        {
                            AddHeader(xls, url.MobilePageStats.OriginOverallCategory);
                            AddHeader(xls, url.MobilePageStats.OriginFirstContentfulPaint);
                            AddHeader(xls, url.MobilePageStats.OriginFirstContentfulPaintPercentile.ToString());
                            AddHeader(xls, url.MobilePageStats.OriginFirstInputDelay);
                            AddHeader(xls, url.MobilePageStats.OriginFirstInputDelayPercentile.ToString());
                        }
                        AddColumn(xls, url.MobilePageStats.FirstContentfulPaint);
                        AddColumn(xls, url.MobilePageStats.FirstMeaningfulPaint);
                        AddColumn(xls, url.MobilePageStats.SpeedIndex);
                        AddColumn(xls, url.MobilePageStats.FirstCPUIdle);
                        AddColumn(xls, url.MobilePageStats.Interactive);
                        AddColumn(xls, url.MobilePageStats.EstimatedInputLatency);
                        // The insight scores follow the iteration order of Titles.Keys. Each one
                        // is found by matching Id in InsightData.
                        foreach (string id in PageSpeed.PageSpeedTitles.Titles.Keys)
                        {
                            AddColumn(xls, url.MobilePageStats.InsightData.FirstOrDefault(d => d.Id == id).Score);
                        }
                    }
                    else
                    {
                        // When no stats object exists and the check did not fail, every one of the
                        // 17 fixed cells and every title cell is written as the text "0".
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        foreach (string title in PageSpeed.PageSpeedTitles.Titles.Values)
                        {
                            AddColumn(xls, "0");
                        }
                    }
                    AddColumn(xls, url.PageSpeedMobileUrl);
                }
                if (settings.UrlCheckDesktopPageSpeed)
                {
                    // The desktop group mirrors the mobile group cell for cell, starting with
                    // "Desktop" and reading the desktop stats and URL.
                    AddColumn(xls, "Desktop");
                    if (url.DesktopPageSpeedFailed)
                    {
                        AddColumn(xls, "Check Failed");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        AddColumn(xls, "");
                        foreach (string title in PageSpeed.PageSpeedTitles.Titles.Values)
                        {
                            AddColumn(xls, "");
                        }
                    }
                    else if (url.DesktopPageStats != null)
                    {
                        AddColumn(xls, url.DesktopPageStats.SpeedScore);
                        if (string.IsNullOrEmpty(url.DesktopPageStats.FieldDataOverallCategory))
                        {
                            AddColumn(xls, "No CrUX Data Available");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                        }
                        else
                        {
                            AddHeader(xls, url.DesktopPageStats.FieldDataOverallCategory);
                            AddHeader(xls, url.DesktopPageStats.FieldDataFirstContentfulPaint);
                            AddHeader(xls, url.DesktopPageStats.FieldDataFirstContentfulPaintPercentile.ToString());
                            AddHeader(xls, url.DesktopPageStats.FieldDataFirstInputDelay);
                            AddHeader(xls, url.DesktopPageStats.FieldDataFirstInputDelayPercentile.ToString());
                        }
                        if (string.IsNullOrEmpty(url.DesktopPageStats.OriginOverallCategory))
                        {
                            AddColumn(xls, "No CrUX Data Available");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                            AddColumn(xls, "");
                        }
                        else
                        {
                            AddHeader(xls, url.DesktopPageStats.OriginOverallCategory);
                            AddHeader(xls, url.DesktopPageStats.OriginFirstContentfulPaint);
                            AddHeader(xls, url.DesktopPageStats.OriginFirstContentfulPaintPercentile.ToString());
                            AddHeader(xls, url.DesktopPageStats.OriginFirstInputDelay);
                            AddHeader(xls, url.DesktopPageStats.OriginFirstInputDelayPercentile.ToString());
                        }
                        AddColumn(xls, url.DesktopPageStats.FirstContentfulPaint);
                        AddColumn(xls, url.DesktopPageStats.FirstMeaningfulPaint);
                        AddColumn(xls, url.DesktopPageStats.SpeedIndex);
                        AddColumn(xls, url.DesktopPageStats.FirstCPUIdle);
                        AddColumn(xls, url.DesktopPageStats.Interactive);
                        AddColumn(xls, url.DesktopPageStats.EstimatedInputLatency);
                        foreach (string id in PageSpeed.PageSpeedTitles.Titles.Keys)
                        {
                            AddColumn(xls, url.DesktopPageStats.InsightData.FirstOrDefault(d => d.Id == id).Score);
                        }
                    }
                    else
                    {
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        AddColumn(xls, "0");
                        foreach (string title in PageSpeed.PageSpeedTitles.Titles.Values)
                        {
                            AddColumn(xls, "0");
                        }
                    }
                    AddColumn(xls, url.PageSpeedDesktopUrl);
                }
                if (settings.DomainCheckSocialNetworks)
                {
                    // Each social network has its own account flag, and that flag is shared by the
                    // domain and URL groups. Turning one network on therefore adds a column to
                    // both groups when both are enabled.
                    if (settings.TwitterAccounts)
                    {
                        AddColumn(xls, domain.TwitterProfile1);
                    }
                    if (settings.GoogleAccounts)
                    {
                        AddColumn(xls, domain.GoogleProfile1);
                    }
                    if (settings.FacebookAccounts)
                    {
                        AddColumn(xls, domain.FacebookProfile1);
                    }
                    if (settings.LinkedInAccounts)
                    {
                        AddColumn(xls, domain.LinkedInProfile1);
                    }
                    if (settings.PinterestAccounts)
                    {
                        AddColumn(xls, domain.PinterestProfile1);
                    }
                    if (settings.YouTubeAccounts)
                    {
                        AddColumn(xls, domain.YoutubeProfile1);
                    }
                    if (settings.InstagramAccounts)
                    {
                        AddColumn(xls, domain.InstagramProfile1);
                    }
                }
                if (settings.UrlCheckSocialNetworks)
                {
                    if (settings.TwitterAccounts)
                    {
                        AddColumn(xls, url.TwitterProfile1);
                    }
                    if (settings.GoogleAccounts)
                    {
                        AddColumn(xls, url.GoogleProfile1);
                    }
                    if (settings.FacebookAccounts)
                    {
                        AddColumn(xls, url.FacebookProfile1);
                    }
                    if (settings.LinkedInAccounts)
                    {
                        AddColumn(xls, url.LinkedInProfile1);
                    }
                    if (settings.PinterestAccounts)
                    {
                        AddColumn(xls, url.PinterestProfile1);
                    }
                    if (settings.YouTubeAccounts)
                    {
                        AddColumn(xls, url.YoutubeProfile1);
                    }
                    if (settings.InstagramAccounts)
                    {
                        AddColumn(xls, url.InstagramProfile1);
                    }
                }
                if (settings.DomainCheckEmailAddresses)
                {
                    // The domain email group writes the homepage emails and then eight page URL
                    // and email pairs, in a fixed order.
                    AddColumn(xls, domain.HomepageEmails);
                    AddColumn(xls, domain.AboutUrl);
                    AddColumn(xls, domain.AboutUrlEmails);
                    AddColumn(xls, domain.ContactUrl);
                    AddColumn(xls, domain.ContactUrlEmails);
                    AddColumn(xls, domain.WriteForMe);
                    AddColumn(xls, domain.WriteForMeEmails);
                    AddColumn(xls, domain.FeedbackUrl);
                    AddColumn(xls, domain.FeedbackUrlEmails);
                    AddColumn(xls, domain.SupportUrl);
                    AddColumn(xls, domain.SupportUrlEmails);
                    AddColumn(xls, domain.HelpUrl);
                    AddColumn(xls, domain.HelpUrlEmails);
                    AddColumn(xls, domain.PrivacyUrl);
                    AddColumn(xls, domain.PrivacyUrlEmails);
                    AddColumn(xls, domain.TermsUrl);
                    AddColumn(xls, domain.TermsUrlEmails);
                }
                if (settings.UrlCheckEmailAddresses)
                {
                    if (!string.IsNullOrEmpty(url.Emails))
                    {
                        // Trailing semicolons are trimmed from the URL's email list, so "one;two;"
                        // becomes "one;two". A null or empty list writes an empty cell.
                        AddColumn(xls, url.Emails.TrimEnd(new char[] { ';' }));
                    }
                    else
                    {
                        AddColumn(xls, string.Empty);
                    }
                }
                if (settings.DomainCheckEmailAddresses)
                {
                    // The same domain email flag adds one more column here, after the URL email
                    // column, so the domain's combined emails come after the URL's.
                    AddColumn(xls, domain.Emails);
                }
                if (settings.CheckCopyscape)
                {
                    // A missing Copyscape result count is written as 0, followed by the Copyscape
                    // URL.
                    AddColumn(xls, url.CopyscapeResults ?? 0);
                    AddColumn(xls, url.CopyscapeUrl);
                }
                if (settings.SEMRush)
                {
                    // The nine SEMRush values are written exactly as the domain holds them.
                    AddColumn(xls, domain.SEMRushDomain);
                    AddColumn(xls, domain.SEMRushRank);
                    AddColumn(xls, domain.SEMRushOrganicKeywords);
                    AddColumn(xls, domain.SEMRushOrganicTraffic);
                    AddColumn(xls, domain.SEMRushOrganicCost);
                    AddColumn(xls, domain.SEMRushAdwordsKeywords);
                    AddColumn(xls, domain.SEMRushAdwordsTraffic);
                    AddColumn(xls, domain.SEMRushAdwordsCost);
                    AddColumn(xls, domain.SEMRushDatabase);
                }
                if (settings.CheckWhois)
                {
                    // Full WHOIS writes eleven cells, including the root domain a second time. A
                    // null registered flag becomes false. Dates are formatted as year-month-day,
                    // and a missing date becomes an empty cell.
                    AddColumn(xls, domain.Registered ?? false);
                    AddColumn(xls, domain.WhoisError);
                    AddColumn(xls, domain.RootDomain);
                    AddColumn(xls, domain.WhoisContactName);
                    AddColumn(xls, domain.WhoisEmail);
                    AddColumn(xls, domain.WhoisExpiryDate.HasValue ? domain.WhoisExpiryDate.Value.ToString("yyyy-MM-dd") : "");
                    AddColumn(xls, domain.WhoisCreatedDate.HasValue ? domain.WhoisCreatedDate.Value.ToString("yyyy-MM-dd") : "");
                    AddColumn(xls, domain.WhoisNameServerOne);
                    AddColumn(xls, domain.WhoisNameServerTwo);
                    AddColumn(xls, domain.WhoisRegistrar);
                    AddColumn(xls, domain.WhoisRecord);
                }
                else if (settings.CheckWhoisEmails)
                {
                    // When only WHOIS emails are requested, the group is reduced to the single
                    // email column.
                    AddColumn(xls, domain.WhoisEmail);
                }
                if (settings.CheckRobotsFile)
                {
                    // The robots-file flags are negated before YesNo, so an allowed URL passes
                    // false and a disallowed one passes true. A null flag stays null through the
                    // conditional.
                    AddColumn(xls, YesNo(url.RobotsFileAllowed.HasValue ? new bool?(!url.RobotsFileAllowed.GetValueOrDefault()) : null));
                    AddColumn(xls, YesNo(url.RobotsFileIndexable.HasValue ? new bool?(!url.RobotsFileIndexable.GetValueOrDefault()) : null));
                    AddColumn(xls, url.RobotsMetaTags);
                    AddColumn(xls, YesNo(url.RobotsNoindex));
                    AddColumn(xls, YesNo(url.RobotsNofollow));
                    AddColumn(xls, url.RobotsMeta);
                    AddColumn(xls, url.RobotsHeader);
                    AddColumn(xls, url.CanonicalInHeader);
                    AddColumn(xls, url.CanonicalOnPage);
                }
                if (settings.CheckArchiveHistory)
                {
                    // A missing archive entry count is written as -1. The from and to values are
                    // written as they stand.
                    AddColumn(xls, domain.ArchiveEntires ?? -1);
                    AddColumn(xls, domain.ArchiveFrom);
                    AddColumn(xls, domain.ArchiveTo);
                }
                if (settings.CheckDomainHistory)
                {
                    string tld = domain.Tld;
                    // History numbers are written only for the six listed TLDs, compared with the
                    // leading dot. Any other TLD, such as ".co.uk", or a null TLD gets "N/A" in
                    // both cells. Missing counts for the listed TLDs are written as -1.
                    if ((((tld == ".com") || (tld == ".net")) || ((tld == ".org") || (tld == ".info"))) || ((tld == ".biz") || (tld == ".us")))
                    {
                        AddColumn(xls, domain.HistoryChanges ?? -1);
                        AddColumn(xls, domain.HistoryDrops ?? -1);
                    }
                    else
                    {
                        AddColumn(xls, "N/A");
                        AddColumn(xls, "N/A");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
