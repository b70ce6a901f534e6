namespace AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics
{
	/// <summary>
	/// What each column method returns: more columns can follow, or a fetch, as in
	/// With().Title().PageAuthority().Fetch(urls, out error).
	/// </summary>
	public interface IUrlMetricsColumnsAndFetch : IUrlMetricColumns, IUrlMetricsFetch
	{
	}
}
