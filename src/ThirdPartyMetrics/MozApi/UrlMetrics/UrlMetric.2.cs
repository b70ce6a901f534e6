namespace AltaRio.Core.ThirdPartyMetrics.MozApi.UrlMetrics
{
}
