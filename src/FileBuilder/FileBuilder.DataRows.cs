namespace AltaRio.Core.FileBuilder
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using FlexCel.Core;
    using FlexCel.XlsAdapter;


    using AltaRio.Core.Licensing;
    using AltaRio.Core.LinkAnaylzer;
    using AltaRio.Core.Utilities;

    internal partial class FileBuilder
    {
        private static string SaveFileSafely(string saveFilePath, XlsFile xls, License license, bool isRetry = false)
        {
            try
            {
                xls.Save(saveFilePath);
                return saveFilePath;
            }
            catch (IOException ex)
            {
                // File open or something, save to fallback location
                ErrorReportingClient.SendError(ex, license);
                // Only one fallback attempt is made, so the recursion stops here, and no path is
                // returned.
                if (isRetry)
                {
                    return null;
                }

                string folderPath = Path.GetDirectoryName(saveFilePath);
                // The hour uses "H" without padding, so names can differ in length. Seconds
                // resolution means two saves within one second share a name.
                string name = "url_profile_results_" + DateTime.UtcNow.ToString("yyMMddHmmss") + ".xlsx";
                // Falls back to the same folder as the chosen file.
                return SaveFileSafely(Path.Combine(folderPath, name), xls, license, true);
            }
            catch (Exception ex)
            {
                // Something went wrong with this spreadsheet, don't save it but at least report it for further investigation
                ErrorReportingClient.SendError(ex, license);
            }

            // Reached only after a non-IO failure, so no path is returned as the file was not
            // saved.
            return null;
        }

        private static void ResetRowAndColumnIndex()
        {
            // FlexCel rows and columns are 1-based.
            _rowIndex    = 1;
            _columnIndex = 1;
        }

        private static void AddDataRowsToSheet(License license, bool buildStats, DataCollectorSettings settings, List<Tuple<Domain, Url, Link>> withLinks, Dictionary<string, int> statistics, XlsFile xls, bool justHttpStatus, DisavowClient disavowClient, Dictionary<string,decimal> anchorTextDistribution, string analyticsSegment)
        {
            for (int i = 0; i < withLinks.Count; i++)
            {
                // The row advances before the try, so a row that fails stays in place and later
                // rows do not overwrite it.
                NewRow();
                try
                {
                    Tuple<Domain, Url, Link> resultSet = withLinks[i];
                    var d    = resultSet.Item1;
                    var url  = resultSet.Item2;
                    var link = resultSet.Item3;
                    AddDataRow(license, buildStats, settings, url, statistics, xls, d, justHttpStatus, disavowClient, link, anchorTextDistribution, analyticsSegment);
                }
                catch (Exception ex)
                {
                    ErrorReportingClient.SendError(ex, license);
                }
            }
        }
    }
}
