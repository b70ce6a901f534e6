/*
 * Fetches URL metrics for one URL, or for a list with an error message.
 */
using System.Collections.Generic;

namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
	public interface IUrlMetricsFetch
	{
		UrlMetrics.UrlMetric Fetch(string url);

		IEnumerable<UrlMetrics.UrlMetric> Fetch(IList<string> urls, out string error);
	}
}
