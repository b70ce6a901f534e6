namespace AltaRio.Core.FileBuilder
{
    /// <summary>
    /// One row of the Keyword Opportunities sheet: a search-analytics keyword of a URL with its
    /// Google figures (clicks, impressions, CTR, position) and its GrepWords figures (monthly
    /// search volume Ams, CPC, competition Cmp, location).
    /// </summary>
    internal class KeywordOpportunity
    {
        public string Keyword { get; set; }
        public double? Ams { get; set; }
        public double? Ctr { get; set; }
        public double? Cpc { get; set; }
        public double? Cmp { get; set; }
        public double? Impressions { get; set; }
        public double? Clicks { get; set; }
        public double? Position { get; set; }
        public string Location { get; set; }
        public string Url { get; set; }
    }
}
