/*
 * Holds one page speed result: an overall SpeedScore and decimal lab timings, a list of
 * per-insight scores, and category strings with integer percentiles for first contentful paint and
 * first input delay, given once for the page's field data and once for its origin.
 */
using System.Collections.Generic;

namespace AltaRio.Core.PageSpeed
{
    /// <summary>
    /// InsightData is a struct, so an element read from the list is a copy; to change a Score,
    /// build a new value and store it back into the list.
    /// </summary>
    public struct InsightData
    {

        public string Id { get; set; }

        public decimal Score { get; set; }
    }


    public class PageSpeedData
    {

        public decimal SpeedScore { get; set; }

        public decimal ObservedFirstVisualChange { get; set; }

        public decimal FirstMeaningfulPaint { get; set; }

        public decimal FirstCPUIdle { get; set; }

        public decimal Interactive { get; set; }

        public decimal EstimatedInputLatency { get; set; }

        public decimal FirstContentfulPaint { get; set; }

        public decimal SpeedIndex { get; set; }

        /// <summary>
        /// Starts as an empty list so callers can Add at once, though the public setter can still
        /// replace it with null.
        /// </summary>
        public List<InsightData> InsightData { get; set; } = new List<InsightData>();

        public string FieldDataOverallCategory { get; set; }

        public string FieldDataFirstContentfulPaint { get; set; }

        public int FieldDataFirstContentfulPaintPercentile { get; set; }

        public string FieldDataFirstInputDelay { get; set; }

        public int FieldDataFirstInputDelayPercentile { get; set; }

        public string OriginOverallCategory { get; set; }

        public string OriginFirstContentfulPaint { get; set; }

        public int OriginFirstContentfulPaintPercentile { get; set; }

        public string OriginFirstInputDelay { get; set; }

        public int OriginFirstInputDelayPercentile { get; set; }

    }
}
