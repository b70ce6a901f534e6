/*
 * Starting point: Url takes a target URL and returns an IApiCall.
 */
namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
	public interface IClient
	{
		IApiCall Url(string url);
	}
}
