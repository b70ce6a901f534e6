using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using AltaRio.Core.LinkAnaylzer;
using AltaRio.Core.Licensing;
using AltaRio.Core.Logger;
using AltaRio.Core.Google;
using AltaRio.Core.Google.Client;
using AltaRio.Core.Google.Client.Analytics;
using AltaRio.Core.Google.Client.SearchConsole;
using AltaRio.Core.IO;
using AltaRio.Core.External;
using AltaRio.Core.Versioning;
using static System.Environment;
using System.IO;

namespace AltaRio.Core.FileBuilder
{
    partial class FileBuilder
    {
        /// <summary>
        /// Renames the sheet at index 2 and writes the header row and the data rows. Any exception
        /// from header or row writing is caught and dropped, so the sheet keeps whatever was
        /// written before the failure.
        /// </summary>
        private static void AddKeywordOpportunities(XlsFile xls, IList<Domain> domains)
        {
            // Headers go on row 1, and NewRow increments before each data row, so the first
            // keyword lands on row 2.
            _rowIndex = 1;
            xls.ActiveSheet = 2;
            xls.SheetName = "Keyword Opportunities";

            try
            {
                AddHeader(xls, "Keyword");
                AddHeader(xls, "Clicks");
                AddHeader(xls, "Impressions");
                AddHeader(xls, "CTR %");
                AddHeader(xls, "Position");
                AddHeader(xls, "Search Volume");
                AddHeader(xls, "CPC");
				AddHeader(xls, "Location");
                AddHeader(xls, "URL");

                AddKeywordOpportunitiesRows(xls, domains);
            }
            catch (Exception) { }
        }

        private static void AddKeywordOpportunitiesRows(XlsFile xls, IList<Domain> domains)
        {
            // Flattens the URLs of all domains into one list, so keywords from every domain are
            // ranked together.
            var urls = domains.SelectMany(domain => domain.Urls).ToList();
            List<KeywordOpportunity> keywords = new List<KeywordOpportunity>();

            foreach (var url in urls)
            {
                // Each call passes one of the URL's ten keyword slots, and AddKeyword decides
                // whether that slot becomes a row.
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordOne, url.SearchAnalyticsKeywordOneCtr, url.SearchAnalyticsKeywordOneCpc, url.SearchAnalyticsKeywordOneCmp, url.SearchAnalyticsKeywordOneAms, url.SearchAnalyticsKeywordOneImpressions, url.SearchAnalyticsKeywordOneClicks, url.SearchAnalyticsKeywordOnePosition, url.SearchAnalyticsKeywordOneLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordTwo, url.SearchAnalyticsKeywordTwoCtr, url.SearchAnalyticsKeywordTwoCpc, url.SearchAnalyticsKeywordTwoCmp, url.SearchAnalyticsKeywordTwoAms, url.SearchAnalyticsKeywordTwoImpressions, url.SearchAnalyticsKeywordTwoClicks, url.SearchAnalyticsKeywordTwoPosition, url.SearchAnalyticsKeywordTwoLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordThree, url.SearchAnalyticsKeywordThreeCtr, url.SearchAnalyticsKeywordThreeCpc, url.SearchAnalyticsKeywordThreeCmp, url.SearchAnalyticsKeywordThreeAms, url.SearchAnalyticsKeywordThreeImpressions, url.SearchAnalyticsKeywordThreeClicks, url.SearchAnalyticsKeywordThreePosition, url.SearchAnalyticsKeywordThreeLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordFour, url.SearchAnalyticsKeywordFourCtr, url.SearchAnalyticsKeywordFourCpc, url.SearchAnalyticsKeywordFourCmp, url.SearchAnalyticsKeywordFourAms, url.SearchAnalyticsKeywordFourImpressions, url.SearchAnalyticsKeywordFourClicks, url.SearchAnalyticsKeywordFourPosition, url.SearchAnalyticsKeywordFourLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordFive, url.SearchAnalyticsKeywordFiveCtr, url.SearchAnalyticsKeywordFiveCpc, url.SearchAnalyticsKeywordFiveCmp, url.SearchAnalyticsKeywordFiveAms, url.SearchAnalyticsKeywordFiveImpressions, url.SearchAnalyticsKeywordFiveClicks, url.SearchAnalyticsKeywordFivePosition, url.SearchAnalyticsKeywordFiveLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordSix, url.SearchAnalyticsKeywordSixCtr, url.SearchAnalyticsKeywordSixCpc, url.SearchAnalyticsKeywordSixCmp, url.SearchAnalyticsKeywordSixAms, url.SearchAnalyticsKeywordSixImpressions, url.SearchAnalyticsKeywordSixClicks, url.SearchAnalyticsKeywordSixPosition, url.SearchAnalyticsKeywordSixLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordSeven, url.SearchAnalyticsKeywordSevenCtr, url.SearchAnalyticsKeywordSevenCpc, url.SearchAnalyticsKeywordSevenCmp, url.SearchAnalyticsKeywordSevenAms, url.SearchAnalyticsKeywordSevenImpressions, url.SearchAnalyticsKeywordSevenClicks, url.SearchAnalyticsKeywordSevenPosition, url.SearchAnalyticsKeywordSevenLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordEight, url.SearchAnalyticsKeywordEightCtr, url.SearchAnalyticsKeywordEightCpc, url.SearchAnalyticsKeywordEightCmp, url.SearchAnalyticsKeywordEightAms, url.SearchAnalyticsKeywordEightImpressions, url.SearchAnalyticsKeywordEightClicks, url.SearchAnalyticsKeywordEightPosition, url.SearchAnalyticsKeywordEightLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordNine, url.SearchAnalyticsKeywordNineCtr, url.SearchAnalyticsKeywordNineCpc, url.SearchAnalyticsKeywordNineCmp, url.SearchAnalyticsKeywordNineAms, url.SearchAnalyticsKeywordNineImpressions, url.SearchAnalyticsKeywordNineClicks, url.SearchAnalyticsKeywordNinePosition, url.SearchAnalyticsKeywordNineLocation, keywords);
                AddKeyword(url.Uri.ToString(), url.SearchAnalyticsKeywordTen, url.SearchAnalyticsKeywordTenCtr, url.SearchAnalyticsKeywordTenCpc, url.SearchAnalyticsKeywordTenCmp, url.SearchAnalyticsKeywordTenAms, url.SearchAnalyticsKeywordTenImpressions, url.SearchAnalyticsKeywordTenClicks, url.SearchAnalyticsKeywordTenPosition, url.SearchAnalyticsKeywordTenLocation, keywords);
            }

            if (keywords.Count > 0)
            {
                // AddKeyword keeps only entries whose Ams is at least 1, so no nulls are sorted
                // here. OrderByDescending is stable, so ties keep URL-then-slot order.
                foreach (var keyword in keywords.OrderByDescending(k => k.Ams))
                {
                    NewRow();
                    AddColumn(xls, keyword.Keyword);
                    // Round turns double? into a rounded decimal?, and null becomes an empty cell
                    // in AddColumn. For example, 12.0 becomes 12 and is written as an integer
                    // cell, while 2.345 becomes 2.34 and is written as a decimal cell.
                    AddColumn(xls, Round(keyword.Clicks, 2));
                    AddColumn(xls, Round(keyword.Impressions, 2));
                    AddColumn(xls, Round(keyword.Ctr, 2));
                    // Position keeps one decimal place, while the other numeric columns keep two.
                    AddColumn(xls, Round(keyword.Position, 1));
                    AddColumn(xls, Round(keyword.Ams, 2));
                    AddColumn(xls, Round(keyword.Cpc, 2));
                    AddColumn(xls, keyword.Location);
                    AddColumn(xls, keyword.Url);
                }
            }
            else
            {
                // Reached when no slot of any URL passed AddKeyword's filter, so the sheet holds a
                // single message cell under the headers.
                NewRow();
                AddColumn(xls, "Grepwords database did not return any data for the keywords pulled back from Google Search Console.");
            }
        }

        /// <summary>
        /// Appends an entry only when the keyword text is non-empty and ams is at least 1. For
        /// example, ams null or 0.5 drops the keyword, while ctr, cpc and the other metrics may
        /// still be null.
        /// </summary>
        private static void AddKeyword(string url, string keyword, double? ctr, double? cpc, double? cmp, double? ams, double? impressions, double? clicks, double? position, string location, List<KeywordOpportunity> keywords)
        {
            if (String.IsNullOrEmpty(keyword))
                return;

            if (!ams.HasValue || ams.Value < 1)
                return;

            keywords.Add(new KeywordOpportunity() { Keyword = keyword, Ams = ams, Ctr = ctr, Cpc = cpc, Cmp = cmp, Impressions = impressions, Clicks = clicks, Position = position, Location = location, Url = url });
        }

        /// <summary>
        /// Must be called before each data row's first AddColumn, because the row is incremented
        /// first and the column is reset to 1.
        /// </summary>
        private static void NewRow()
        {
            _rowIndex += 1;
            _columnIndex = 1;
        }

        /// <summary>
        /// Writes value at the cursor and advances _columnIndex by one on every path. Null gives an
        /// empty string and a bool gives "Yes" or "No". Other values are tried as text in this
        /// order: Int32, Int64, decimal, double, and only then plain text. The parses use the
        /// current culture. For example, "007" becomes the integer 7, "3000000000" becomes a long,
        /// and "1e5" fails the decimal parse but succeeds as a double, 100000.
        /// </summary>
        private static void AddColumn(XlsFile xls, object value)
        {
            if (value == null)
            {
                xls.SetCellValue(_rowIndex, _columnIndex, string.Empty);
                _columnIndex += 1;
                return;
            }

            bool b;
            // A boxed bool always prints as "True" or "False", so TryParse succeeds whenever the
            // type check passes.
            if (value.GetType() == typeof(bool) && bool.TryParse(value.ToString(), out b))
            {
                if (b)
                {
                    xls.SetCellValue(_rowIndex, _columnIndex, "Yes");
                }
                else
                {
                    xls.SetCellValue(_rowIndex, _columnIndex, "No");
                }
                _columnIndex += 1;
                return;
            }

            var valueText = value.ToString();
            // An object whose text is empty is passed to FlexCel unchanged instead of being
            // parsed.
            if(string.IsNullOrEmpty(valueText))
            {
                xls.SetCellValue(_rowIndex, _columnIndex, value);
                _columnIndex += 1;
                return;
            }

            int i;
            if (Int32.TryParse(valueText, out i))
            {
                xls.SetCellValue(_rowIndex, _columnIndex, i);
                _columnIndex += 1;
                return;
            }

            long l;
            if (Int64.TryParse(valueText, out l))
            {
                xls.SetCellValue(_rowIndex, _columnIndex, l);
                _columnIndex += 1;
                return;
            }

            decimal d;
            if (decimal.TryParse(valueText, out d))
            {
                xls.SetCellValue(_rowIndex, _columnIndex, d);
                _columnIndex += 1;
                return;
            }

            double db;
            if (Double.TryParse(valueText, out db))
            {
                xls.SetCellValue(_rowIndex, _columnIndex, db);
                _columnIndex += 1;
                return;
            }

            // 32767 characters is Excel's limit for one cell's text, so longer text is cut to its
            // first 32765 characters and set directly as a rich string.
            if (valueText.Length > 32767)
            {
                xls.SetCellValue(_rowIndex, _columnIndex, new TRichString(valueText.Substring(0, 32765)));
            }
            else
            {
                // Text within the limit goes through SetCellFromString instead of SetCellValue.
                xls.SetCellFromString(_rowIndex, _columnIndex, new TRichString(valueText));
            }

            _columnIndex += 1;
        }

        private static void AddIpAddressCell(XlsFile xls, string value)
        {
            if (value == null)
            {
                xls.SetCellValue(_rowIndex, _columnIndex, string.Empty);
                _columnIndex += 1;
                return;
            }

            xls.SetCellValue(_rowIndex, _columnIndex, "\"" + value + "\"");
            _columnIndex += 1;
        }

        /// <summary>
        /// Writes at an explicit row and column and leaves the cursor fields untouched, so the
        /// caller advances them. It tries only Int32 and then decimal, so "1e5" stays text here and
        /// "3000000000" becomes a decimal. Null or empty values are written as given.
        /// </summary>
        private static void AddCell(XlsFile xls, string value, int row, int col)
        {
            if(string.IsNullOrEmpty(value))
            {
                xls.SetCellValue(row, col, value);
                return;
            }
            int i;
            if(Int32.TryParse(value, out i))
            {
                xls.SetCellValue(row, col, i);
                return;
            }
            decimal d;
            if(decimal.TryParse(value, out d))
            {
                xls.SetCellValue(row, col, d);
                return;
            }
            xls.SetCellValue(row, col, value);
        }

        /// <summary>
        /// Null passes through. Decimal.Round uses banker's rounding, so 2.345 rounds to 2.34 and
        /// 2.355 rounds to 2.36.
        /// </summary>
        private static decimal? Round(decimal? value, int points)
        {
            return (value == null ? (decimal?)null : Decimal.Round(Convert.ToDecimal(value), points));
        }

        /// <summary>
        /// Converts the double through Convert.ToDecimal before rounding. Null passes through, and
        /// the result is always decimal, so AddColumn sees text like "2.34".
        /// </summary>
        private static decimal? Round(double? value, int points)
        {
            return (value == null ? (decimal?)null : Decimal.Round(Convert.ToDecimal(value), points));
        }

        private static bool IsNullable(object obj)
        {
            Type type = obj.GetType();
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>
        /// Writes the header at the current row and moves one column right. The row is never
        /// changed here, so consecutive calls fill one header row.
        /// </summary>
        private static void AddHeader(XlsFile xls, string headerText)
        {
            xls.SetCellFromString(_rowIndex, _columnIndex, headerText);

            _columnIndex += 1;
        }

        /// <summary>
        /// Returns without adding a sheet when the file is missing or has no lines. The file is
        /// read with Encoding.Default.
        /// </summary>
        private static void CombineFiles(License license, XlsFile xls, string prependingFile, List<Tuple<Domain, Url, Link>> withLinks, DataCollectorSettings settings, bool justHttpStatus, DisavowClient disavowClient, Dictionary<string, decimal> anchorTextDistribution, string analyticsSegment, Dictionary<string, int> statistics)
        {
            if (!File.Exists(prependingFile))
                return;

            string[] prependingFileLines = File.ReadAllLines(prependingFile, Encoding.Default);
            if (prependingFileLines.Length == 0)
                return;

            string firstLine = prependingFileLines[0];

            int skippedTitleLines = 0;
            string[] lines;
            // Any first line containing " - " counts as a title and is dropped before parsing.
            // Every prefix tested here contains " - ", so the IndexOf test alone decides the
            // result. For example, a header line "Page - Title,URL" would be treated as a title,
            // and the next line would become the header row.
            if (firstLine.StartsWith("internal - ", System.StringComparison.OrdinalIgnoreCase) ||
               firstLine.StartsWith("external - ", System.StringComparison.OrdinalIgnoreCase) ||
               firstLine.IndexOf(" - ", StringComparison.CurrentCulture) > -1 ||
               firstLine.StartsWith("\"internal - ", System.StringComparison.OrdinalIgnoreCase) ||
               firstLine.StartsWith("\"external - ", System.StringComparison.OrdinalIgnoreCase))
            {
                lines = prependingFileLines.Skip(1).ToArray();
                skippedTitleLines = 1;
            }
            else
            {
                lines = prependingFileLines;
            }

            CsvParser parser = new CsvParser();
            var parsedCsvLines = parser.Parse(lines);

            var resultsByImportedUrl = new Dictionary<string, Tuple<Domain, Url, Link>>();

            // The same URL column index is used for every row, looked up from the file path rather
            // than from the parsed lines.
            int urlColumn = IO.UrlFileExtracter.GetUrlColumn(prependingFile);
            // Row 0 is the CSV header row, so data rows start at index 1; a skipped title line is
            // already out of lines, so every parsed row after the header is a data row.
            for (int i = 1; i < parsedCsvLines.Length; i++)
            {
                var csvLine = parsedCsvLines[i];
                var url = csvLine[urlColumn];

                if (!url.StartsWith("http"))
                {
                    var converted = "http://" + url;

                    if (Uri.TryCreate(converted, UriKind.Absolute, out _))
                        csvLine[urlColumn] = converted;
                }
            }

            // Indexes results by ImportedUrl with exact, case-sensitive matching. When two results
            // share an ImportedUrl, the first one is kept.
            for (int withIndex = 0; withIndex < withLinks.Count; withIndex++)
            {
                Url urlReport = withLinks[withIndex].Item2;

                if (!resultsByImportedUrl.ContainsKey(urlReport.ImportedUrl))
                    resultsByImportedUrl.Add(urlReport.ImportedUrl, withLinks[withIndex]);
            }

            xls.AddSheet();
            // SheetCount is 1-based, so this activates the sheet just added at the end.
            xls.ActiveSheet = xls.SheetCount;
            xls.SheetName = "Combined Results";

            // The first parsed row becomes the header row on row 1, starting at column 1.
            var headers = parsedCsvLines[0];

            _columnIndex = 1;
            foreach(var header in headers)
            {
                xls.SetCellValue(1, _columnIndex, header);
                _columnIndex += 1;
            }

            // Called with _columnIndex just past the last imported header. _rowIndex is then reset
            // to 1 because the loop increments it before writing each row.
            CreateHeader(settings, xls, justHttpStatus, disavowClient);
            _rowIndex = 1;
            for (int lineIndex = 1; lineIndex < parsedCsvLines.Length; lineIndex++)
            {
                _rowIndex += 1;
                _columnIndex = 1;
                var csvLine = parsedCsvLines[lineIndex];

                // Read after the http prefixing loop, so this is the converted URL that is matched
                // against ImportedUrl.
                var url = csvLine[urlColumn];

                // Imported cells are written first and _columnIndex is left after the last one, so
                // AddDataRow appends the analysis columns for a matching URL on the same row.
                foreach(var cell in csvLine)
                {
                    AddCell(xls, cell, _rowIndex, _columnIndex);
                    _columnIndex += 1;
                }

                // Rows with no matching result keep only their imported cells. If AddDataRow
                // throws, the exception is discarded, that row may hold only some analysis
                // columns, and the next row is still written.
                if (resultsByImportedUrl.ContainsKey(url))
                {
                    try
                    {
                        var target = resultsByImportedUrl[url];
                        var domain = target.Item1;
                        var urlReport = target.Item2;
                        var link = target.Item3;

                        AddDataRow(license, false, settings, urlReport, statistics, xls, domain, justHttpStatus, disavowClient, link, anchorTextDistribution, analyticsSegment);
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }
            }
        }
    }
}
