/*
 * Converts a PageSpeed Insights JSON result, read through dynamic Newtonsoft tokens, into a
 * PageSpeedData. Field data for the page and for its origin is copied only when complete, lab
 * metrics come from the first item of the metrics audit, and each audit whose display mode isn't
 * "numeric" becomes an InsightData entry. When buildTitles is set, those audits are also added to
 * the shared PageSpeedTitles collection.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AltaRio.Core.PageSpeed
{
    internal partial class PageSpeedClient
    {
        /// <summary>
        /// Fields left unset stay at PageSpeedData's defaults when their JSON section is
        /// incomplete.
        /// </summary>
        private PageSpeedData GetData(dynamic results, bool buildTitles)
        {
            var data = new PageSpeedData();
            dynamic scoreSet = results.loadingExperience;

            // Field data is copied only when the category, metrics and first contentful paint
            // entry are all present; FIRST_INPUT_DELAY_MS is checked as well, so its absence skips
            // this block.
            if (scoreSet != null && scoreSet.overall_category != null && scoreSet.metrics != null && scoreSet.metrics.FIRST_CONTENTFUL_PAINT_MS != null && scoreSet.metrics.FIRST_INPUT_DELAY_MS != null)
            {
                data.FieldDataOverallCategory = scoreSet.overall_category.ToObject<string>();

                data.FieldDataFirstContentfulPaint = scoreSet.metrics.FIRST_CONTENTFUL_PAINT_MS.category.ToObject<string>();
                data.FieldDataFirstContentfulPaintPercentile = scoreSet.metrics.FIRST_CONTENTFUL_PAINT_MS.percentile.ToObject<int>();

                data.FieldDataFirstInputDelay = scoreSet.metrics.FIRST_INPUT_DELAY_MS.category.ToObject<string>();
                data.FieldDataFirstInputDelayPercentile = scoreSet.metrics.FIRST_INPUT_DELAY_MS.percentile.ToObject<int>();
            }

            // The same variable is reused for origin-wide data under the same all-or-nothing test,
            // so page data can be filled while origin data is not, or the reverse.
            scoreSet = results.originLoadingExperience;

            if (scoreSet != null && scoreSet.overall_category != null && scoreSet.metrics != null && scoreSet.metrics.FIRST_CONTENTFUL_PAINT_MS != null && scoreSet.metrics.FIRST_INPUT_DELAY_MS != null)
            {
                data.OriginOverallCategory = scoreSet.overall_category.ToObject<string>();

                data.OriginFirstContentfulPaint = scoreSet.metrics.FIRST_CONTENTFUL_PAINT_MS.category.ToObject<string>();
                data.OriginFirstContentfulPaintPercentile = scoreSet.metrics.FIRST_CONTENTFUL_PAINT_MS.percentile.ToObject<int>();

                data.OriginFirstInputDelay = scoreSet.metrics.FIRST_INPUT_DELAY_MS.category.ToObject<string>();
                data.OriginFirstInputDelayPercentile = scoreSet.metrics.FIRST_INPUT_DELAY_MS.percentile.ToObject<int>();
            }

            dynamic audits = results.lighthouseResult.audits;
            dynamic lighthouse = results.lighthouseResult;

            // Lighthouse reports the score as a fraction, so 0.87 becomes 87.
            data.SpeedScore = lighthouse.categories.performance.score.ToObject<decimal>() * 100;

            // Millisecond values are divided by 1000 to give seconds, e.g. 2350 becomes 2.35.
            data.FirstMeaningfulPaint = lighthouse.audits.metrics.details.items[0].firstMeaningfulPaint.ToObject<decimal>() / 1000;
            // This value and the next are not divided, so they keep the unit the report uses,
            // unlike their neighbours.
            data.ObservedFirstVisualChange = lighthouse.audits.metrics.details.items[0].observedFirstVisualChange.ToObject<decimal>();
            data.EstimatedInputLatency = lighthouse.audits.metrics.details.items[0].estimatedInputLatency.ToObject<decimal>();
            data.FirstCPUIdle = lighthouse.audits.metrics.details.items[0].firstCPUIdle.ToObject<decimal>() / 1000;
            data.Interactive = lighthouse.audits.metrics.details.items[0].interactive.ToObject<decimal>() / 1000;
            data.FirstContentfulPaint = lighthouse.audits.metrics.details.items[0].firstContentfulPaint.ToObject<decimal>() / 1000;
            data.SpeedIndex = lighthouse.audits.metrics.details.items[0].speedIndex.ToObject<decimal>() / 1000;

            foreach (var audit in audits)
            {
                // Numeric audits are skipped here; the rest are treated as insights.
                var mode = GetScoreDisplayMode(audit);

                if (mode != "numeric")
                {
                    // Titles are gathered only on request, so repeated calls with buildTitles
                    // false leave PageSpeedTitles unchanged.
                    if (buildTitles) 
                        PageSpeedTitles.Add(audit);

                    var id = GetId(audit);
                    var score = GetScore(audit);

                    // Entries are appended in the order the audits are enumerated.
                    data.InsightData.Add(new InsightData() { Id = id, Score = score });
                }
            }

            return data;
        }
    }
}
