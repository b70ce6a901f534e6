/*
 * Kinds of metrics API call, and account rate tiers.
 */
namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
	public enum ApiCallType
	{
		Url,
		Link,
		AnchorText,
		TopPages,
		MetaData
	}

	public enum MozRate
	{
		Free,
		Pro,
		ProIncreased,
		Paid
	}
}
