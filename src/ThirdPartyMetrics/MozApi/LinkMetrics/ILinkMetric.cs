namespace AltaRio.Core.ThirdPartyMetrics.MozApi.LinkMetrics
{
	/// <summary>
	/// One row of a link metrics fetch (ILinkMetricsCall.Fetch).
	/// </summary>
	public interface ILinkMetric
	{
	}
}
