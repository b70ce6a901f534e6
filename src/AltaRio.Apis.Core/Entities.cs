namespace AltaRio.Apis.Core.Entities
{
    /// <summary>
    /// One keyword's figures as the metrics relay returns them; Keyword is the relay's echo of
    /// the keyword asked for.
    /// </summary>
    public class KeywordResult
    {
        public string Keyword { get; set; }
        public double? Ams { get; set; }
        public double? Cmp { get; set; }
        public double? Cpc { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// One item's Moz figures from the relay. Url echoes the item as it was sent.
    /// </summary>
    public class MozResult
    {
        public string Url { get; set; }
        public decimal? DomainAuthority { get; set; }
        public decimal? PageAuthority { get; set; }
        public long ExternalEquityLinks { get; set; }
        public decimal? MozTrust { get; set; }
        public decimal? MozRank { get; set; }
    }

    /// <summary>
    /// One item's Majestic figures from the relay. Url echoes the item as it was sent.
    /// </summary>
    public class MajesticResult
    {
        public string Url { get; set; }
        public string Status { get; set; }
        public long CitationFlow { get; set; }
        public long TrustFlow { get; set; }
        public long ExternalBackLinks { get; set; }
        public long ReferringDomains { get; set; }
        public string TopicalTrustFlowTopic0 { get; set; }
        public int? TopicalTrustFlowValue0 { get; set; }
        public string TopicalTrustFlowTopic1 { get; set; }
        public int? TopicalTrustFlowValue1 { get; set; }
        public string TopicalTrustFlowTopic2 { get; set; }
        public int? TopicalTrustFlowValue2 { get; set; }
    }
}
