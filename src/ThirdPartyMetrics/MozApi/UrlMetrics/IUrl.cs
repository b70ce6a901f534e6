namespace AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics
{
	/// <summary>
	/// Marks a URL metrics result (UrlMetric).
	/// </summary>
	public interface IUrl
	{
	}
}
