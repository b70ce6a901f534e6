/*
 * Returned by IClient.Url; opens URL or link metrics, or checks paid status.
 */
namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
	public interface IApiCall
	{
		UrlMetrics.IUrlMetricsCall UrlMetrics();

		LinkMetrics.ILinkMetrics LinkMetrics();

		bool IsPaidAccount(out string error);
	}
}
