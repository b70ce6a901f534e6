using AltaRio.Core.ThirdPartyMetrics.MozApi.LinkMetrics;
using AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics;

namespace AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics
{
    /// <summary>
    /// The url metric.
    /// </summary>
    public class UrlMetric : IUrl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UrlMetric"/> class.
        /// </summary>
        public UrlMetric()
        {
            // Every DoubleValue property gets its own fresh instance here, so a new UrlMetric
            // never returns null for any of the eleven. Instances are not shared, so changing one
            // metric's value never touches another UrlMetric. A DoubleValue property added later
            // must also be created here, or it starts as null.
            RootDomainDomainJuice = new DoubleValue();
            SubdomainDomainJuice = new DoubleValue();
            RootDomainExternalDomainJuice = new DoubleValue();
            SubdomainExternalDomainLinkingJuice = new DoubleValue();
            ExternalMozRank = new DoubleValue();
            MozTrust = new DoubleValue();
            MozRank = new DoubleValue();
            SubdomainMozRank = new DoubleValue();
            RootDomainMozRank = new DoubleValue();
            SubdomainMozTrust = new DoubleValue();
            // The long, int and float properties are not set here and start at 0. The strings
            // start at null and Failed starts at false. A value that was never filled in therefore
            // reads as 0, which cannot be told apart from a real zero.
            RootDomainMozTrust = new DoubleValue();
            
        }

        /// <summary>
        /// Gets or sets a value indicating whether Failed.
        /// </summary>
        public bool Failed { get; set; }

        /// <summary>
        /// Gets or sets Error.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets Url.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets Subdomain.
        /// </summary>
        public string Subdomain { get; set; }

        /// <summary>
        /// Gets or sets RootDomain.
        /// </summary>
        public string RootDomain { get; set; }

        /// <summary>
        /// Gets or sets ExternalLinks.
        /// </summary>
        public long ExternalLinks { get; set; }

        /// <summary>
        /// Gets or sets SubdomainExternalLinks.
        /// </summary>
        public long SubdomainExternalLinks { get; set; }

        /// <summary>
        /// Gets or sets RootDomainExternalLinks.
        /// </summary>
        public long RootDomainExternalLinks { get; set; }

        /// <summary>
        /// Gets or sets JuicePassingLinks.
        /// </summary>
        public long JuicePassingLinks { get; set; }

        /// <summary>
        /// Gets or sets SubdomainsLinking.
        /// </summary>
        public long SubdomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets RootDomainsLinking.
        /// </summary>
        public long RootDomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets Links.
        /// </summary>
        public long Links { get; set; }

        /// <summary>
        /// Gets or sets SubdomainSubdomainsLinking.
        /// </summary>
        public long SubdomainSubdomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets RootDomainRootDomainsLinking.
        /// </summary>
        public long RootDomainRootDomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets MozRank.
        /// </summary>
        public DoubleValue MozRank { get; set; }

        /// <summary>
        /// Gets or sets SubdomainMozRank.
        /// </summary>
        public DoubleValue SubdomainMozRank { get; set; }

        /// <summary>
        /// Gets or sets RootDomainMozRank.
        /// </summary>
        public DoubleValue RootDomainMozRank { get; set; }

        /// <summary>
        /// Gets or sets MozTrust.
        /// </summary>
        public DoubleValue MozTrust { get; set; }

        /// <summary>
        /// Gets or sets SubdomainMozTrust.
        /// </summary>
        public DoubleValue SubdomainMozTrust { get; set; }

        /// <summary>
        /// Gets or sets RootDomainMozTrust.
        /// </summary>
        public DoubleValue RootDomainMozTrust { get; set; }

        /// <summary>
        /// Gets or sets ExternalMozRank.
        /// </summary>
        public DoubleValue ExternalMozRank { get; set; }

        /// <summary>
        /// Gets or sets SubdomainExternalDomainLinkingJuice.
        /// </summary>
        public DoubleValue SubdomainExternalDomainLinkingJuice { get; set; }

        /// <summary>
        /// Gets or sets RootDomainExternalDomainJuice.
        /// </summary>
        public DoubleValue RootDomainExternalDomainJuice { get; set; }

        /// <summary>
        /// Gets or sets SubdomainDomainJuice.
        /// </summary>
        public DoubleValue SubdomainDomainJuice { get; set; }

        /// <summary>
        /// Gets or sets RootDomainDomainJuice.
        /// </summary>
        public DoubleValue RootDomainDomainJuice { get; set; }

        /// <summary>
        /// Gets or sets HttpStatusCode.
        /// </summary>
        public int HttpStatusCode { get; set; }

        /// <summary>
        /// Gets or sets SpamScore.
        /// </summary>
        public int SpamScore { get; set; }

        /// <summary>
        /// Gets or sets LinksToSubdomain.
        /// </summary>
        public long LinksToSubdomain { get; set; }

        /// <summary>
        /// Gets or sets LinksToRootDomain.
        /// </summary>
        public long LinksToRootDomain { get; set; }

        /// <summary>
        /// Gets or sets RootDomainsLinkingToSubdomain.
        /// </summary>
        public long RootDomainsLinkingToSubdomain { get; set; }

        /// <summary>
        /// Gets or sets PageAuthority.
        /// </summary>
        public float PageAuthority { get; set; }

        /// <summary>
        /// Gets or sets DomainAuthority.
        /// </summary>
        public float DomainAuthority { get; set; }
    }
}
