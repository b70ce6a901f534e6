namespace AltaRio.Core.Google
{
    /// <summary>
    /// One Google Analytics row: a page path and its figures for the chosen dates and segment.
    /// DataCollector matches it onto a Url by Path and copies every figure across.
    /// </summary>
    public class GaResult
    {
        public string Path { get; set; }
        public decimal? PageViews { get; set; }
        public decimal? Entrances { get; set; }
        public decimal? Exits { get; set; }
        public decimal? Users { get; set; }
        public decimal? NewUsers { get; set; }
        public decimal? Bounces { get; set; }
        public decimal? PageValue { get; set; }
        public decimal? UniquePageViews { get; set; }
        public decimal? AvgTimeOnPage { get; set; }
        public decimal? Sessions { get; set; }
        public string GoogleAnalyticsStatus { get; set; }
    }
}
