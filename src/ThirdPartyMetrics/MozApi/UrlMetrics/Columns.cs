namespace AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics
{
    /// <summary>
    /// The columns.
    /// </summary>
    public class Columns
    {
        /// <summary>
        /// Gets or sets a value indicating whether All.
        /// </summary>
        public bool All { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Title.
        /// </summary>
        public bool Title { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Url.
        /// </summary>
        public bool Url { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Subdomain.
        /// </summary>
        public bool Subdomain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomain.
        /// </summary>
        public bool RootDomain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ExternalLinks.
        /// </summary>
        public bool ExternalLinks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainExternalLinks.
        /// </summary>
        public bool SubdomainExternalLinks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainExternalLinks.
        /// </summary>
        public bool RootDomainExternalLinks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether JuicePassingLinks.
        /// </summary>
        public bool JuicePassingLinks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainsLinking.
        /// </summary>
        public bool SubdomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainsLinking.
        /// </summary>
        public bool RootDomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Links.
        /// </summary>
        public bool Links { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainSubdomainsLinking.
        /// </summary>
        public bool SubdomainSubdomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainRootDomainsLinking.
        /// </summary>
        public bool RootDomainRootDomainsLinking { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether MozRank.
        /// </summary>
        public bool MozRank { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainMozRank.
        /// </summary>
        public bool SubdomainMozRank { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainMozRank.
        /// </summary>
        public bool RootDomainMozRank { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether MozTrust.
        /// </summary>
        public bool MozTrust { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainMozTrust.
        /// </summary>
        public bool SubdomainMozTrust { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainMozTrust.
        /// </summary>
        public bool RootDomainMozTrust { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ExternalMozRank.
        /// </summary>
        public bool ExternalMozRank { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainExternalDomainLinkingJuice.
        /// </summary>
        public bool SubdomainExternalDomainLinkingJuice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainExternalDomainJuice.
        /// </summary>
        public bool RootDomainExternalDomainJuice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SubdomainDomainJuice.
        /// </summary>
        public bool SubdomainDomainJuice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainDomainJuice.
        /// </summary>
        public bool RootDomainDomainJuice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HttpStatusCode.
        /// </summary>
        public bool HttpStatusCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether LinksToSubdomain.
        /// </summary>
        public bool LinksToSubdomain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether LinksToRootDomain.
        /// </summary>
        public bool LinksToRootDomain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether RootDomainsLinkingToSubdomain.
        /// </summary>
        public bool RootDomainsLinkingToSubdomain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether PageAuthority.
        /// </summary>
        public bool PageAuthority { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether DomainAuthority.
        /// </summary>
        public bool DomainAuthority { get; set; }
    }
}
