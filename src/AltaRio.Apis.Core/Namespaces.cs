// Namespaces of this library that files import but take no type from
// (PageSpeedClient.MobileReady.cs, PageSpeedClient.Usings.cs, PageSpeedTitles.cs).
namespace AltaRio.Apis.Core.Utility
{
}

namespace AltaRio.Apis.Core.OptionSerialization
{
}
