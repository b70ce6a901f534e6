/*
 * Declares a fluent column picker for URL metrics: IUrlMetricsCall.With opens the selection as an
 * IUrlMetricColumns, and each of its methods names one metric and returns
 * IUrlMetricsColumnsAndFetch, so a selection reads as a chain such as
 * With().Title().PageAuthority().
 */
namespace AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics
{
	/// <summary>
	/// Thirty-one parameterless column methods; what a chain of them yields depends on the
	/// implementation behind IUrlMetricsColumnsAndFetch.
	/// </summary>
	public interface IUrlMetricColumns
	{
		IUrlMetricsColumnsAndFetch All();
		IUrlMetricsColumnsAndFetch Title();
		IUrlMetricsColumnsAndFetch Url();
		IUrlMetricsColumnsAndFetch Subdomain();
		IUrlMetricsColumnsAndFetch RootDomain();
		IUrlMetricsColumnsAndFetch ExternalLinks();
		IUrlMetricsColumnsAndFetch SubdomainExternalLinks();
		IUrlMetricsColumnsAndFetch RootDomainExternalLinks();
		IUrlMetricsColumnsAndFetch JuicePassingLinks();
		IUrlMetricsColumnsAndFetch SubdomainsLinking();
		IUrlMetricsColumnsAndFetch RootDomainsLinking();
		IUrlMetricsColumnsAndFetch Links();
		IUrlMetricsColumnsAndFetch SubdomainSubdomainsLinking();
		IUrlMetricsColumnsAndFetch RootDomainRootDomainsLinking();
		IUrlMetricsColumnsAndFetch MozRank();
		IUrlMetricsColumnsAndFetch SubdomainMozRank();
		IUrlMetricsColumnsAndFetch RootDomainMozRank();
		IUrlMetricsColumnsAndFetch MozTrust();
		IUrlMetricsColumnsAndFetch SubdomainMozTrust();
		IUrlMetricsColumnsAndFetch RootDomainMozTrust();
		IUrlMetricsColumnsAndFetch ExternalMozRank();
		IUrlMetricsColumnsAndFetch SubdomainExternalDomainLinkingJuice();
		IUrlMetricsColumnsAndFetch RootDomainExternalDomainJuice();
		IUrlMetricsColumnsAndFetch SubdomainDomainJuice();
		IUrlMetricsColumnsAndFetch RootDomainDomainJuice();
		IUrlMetricsColumnsAndFetch HttpStatusCode();
		IUrlMetricsColumnsAndFetch LinksToSubdomain();
		IUrlMetricsColumnsAndFetch LinksToRootDomain();
		IUrlMetricsColumnsAndFetch RootDomainsLinkingToSubdomain();
		IUrlMetricsColumnsAndFetch PageAuthority();
		IUrlMetricsColumnsAndFetch DomainAuthority();
	}

	/// <summary>
	/// First step of a column selection; IApiCall.UrlMetrics returns this type.
	/// </summary>
	public interface IUrlMetricsCall
	{
		IUrlMetricColumns With();
	}
}
