/*
 * Casts the argument with as, giving a UrlMetric array, or null when the object is anything else.
 */
using AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics;
namespace AltaRio.Core
{
    internal sealed class FormTableResourceToken
    {
        internal static UrlMetric[] TestReference(object dataPosition)
        {
            return dataPosition as AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics.UrlMetric[];
        }
    }
}
