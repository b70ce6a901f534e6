using System.Collections.Generic;

namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
	/// <summary>
	/// The option lists.
	/// </summary>
	public static class OptionLists
	{
		/// <summary>
		/// The get Moz rates.
		/// </summary>
		/// <returns>
		/// The <see cref="IList{T}"/>.
		/// </returns>
		public static IList<string> MozRates()
		{
			// These are display strings. Worked rates: the free tier's 10 URLs per 10 s is 1
			// URL/s, the increased Pro tier's 10 per 5 s is 2 URLs/s, and the paid tier is 200
			// URLs/s.
			return new List<string>
			{
                 "Free Account: 10 URLs every 10 seconds with basic metrics",
				 "Pro Account: 10 URLs every 10 seconds with all metrics",
			     "Pro Account (increased): 10 URLs every 5 seconds with all metrics",
			     "Paid Account: 200 URLs every second with all metrics"
			};
		}
	}
}
