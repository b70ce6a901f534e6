using System;
namespace AltaRio.Core.ThirdPartyMetrics.MozApi.LinkMetrics
{
	/// <summary>
	/// The link.
	/// </summary>
	[Serializable]
	public class Link
	{
	}
}
