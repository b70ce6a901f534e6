using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.PageSpeedOnline.v2;
using Google.Apis.Util.Store;
using AltaRio.Apis.Core.OptionSerialization;
using AltaRio.Apis.Core;



namespace AltaRio.Core.PageSpeed
{
    partial class PageSpeedClient
    {
    }
}
