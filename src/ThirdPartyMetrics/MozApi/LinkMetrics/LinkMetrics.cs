using System.Collections.Generic;

namespace AltaRio.Core.ThirdPartyMetrics.MozApi.LinkMetrics
{
	/// <summary>
	/// Extends ILinkMetricsCall so Fetch can follow any chosen columns, as in
	/// With().MozRank().Fetch().
	/// </summary>
	public interface ILinkMetricColumns : ILinkMetricsCall
	{

		ILinkMetricColumns MozRank();

		ILinkMetricColumns DomainAuthority();
	}

	// ReSharper disable InconsistentNaming
	/// <summary>
	/// The ILinkMetrics class represents the Links Metrics of the MozRank API. 
	/// It wraps the /links URIs.
	/// </summary>
	public interface ILinkMetrics
	{

		ILinkMetricColumns With();

	}

	public interface ILinkMetricsCall
	{
		IList<ILinkMetric> Fetch();
	}
}
